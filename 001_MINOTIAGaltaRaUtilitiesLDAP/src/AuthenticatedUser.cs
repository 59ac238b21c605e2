/*
 * Wraps the directory entry of a user who has already been bound, and copies its attributes into
 * read-only fields once, in the constructor. Every attribute is read as a string through
 * GetPropertyValue, which turns null into empty and joins multi-valued attributes. Flags, dates
 * and counters are then parsed from those strings, and fixed defaults apply when parsing fails.
 * The properties only return these cached fields, so later changes to the entry are not reflected
 * in them. GetPropertyValue still reads the live entry.
 */
using System;
using System.DirectoryServices;
namespace MINOTIA.GaltaRa.Utilities.LDAP
{
public sealed class AuthenticatedUser
	{
	
	/// <summary>
	/// Kept after construction so GetPropertyValue can read further attributes on demand; if it is
	/// null, every attribute reads as an empty string.
	/// </summary>
	private DirectoryEntry _deUser;
	private string _GivenName;
	private string _FullName;
	private string _MessageServer;
	private string _TelephoneNumber;
	private string _EmailAddress;
	private string _SN;
	private string _Profile;
	private string _Department;
	private string _DepartmentNumber;
	private string _Description;
	private string _CN;
	private string _loginID;
	private bool _PasswordUniqueRequired;
	private bool _PasswordRequired;
	private DateTime _PasswordExpirationTime;
	private DateTime _LoginTime;
	private int _PasswordMinimumLength;
	private int _PasswordExpirationInterval;
	private int _LoginMaximumSimultaneous;
	private int _LoginGraceRemaining;
	private int _LoginGraceLimit;
	
	
	/// <summary>
	/// Internal, so instances are only built inside this assembly. username must be non-null; it is
	/// stored trimmed and upper-cased, so " user1 " becomes "USER1".
	/// </summary>
	internal AuthenticatedUser(DirectoryEntry de, string username)
		{
		_deUser=de;
		_loginID = username.Trim().ToUpper();
		
		_GivenName=GetPropertyValue("givenName");
		_FullName=GetPropertyValue("fullName");
		_MessageServer=GetPropertyValue("messageServer");
		_TelephoneNumber=GetPropertyValue("telephoneNumber");
		_EmailAddress=GetPropertyValue("eMailAddress");
		_SN=GetPropertyValue("sn");
		_Profile=GetPropertyValue("Profile");
		_Department=GetPropertyValue("ou");
		_DepartmentNumber=GetPropertyValue("departmentNumber");
		_Description=GetPropertyValue("description");
		_CN=GetPropertyValue("cn");
		// A missing attribute gives an empty string and a read error gives a fixed message; both
		// make Boolean.Parse throw, so the flag falls back to false.
		try
			{
			_PasswordUniqueRequired=Boolean.Parse(GetPropertyValue("passwordUniqueRequired"));
			}
		catch
			{
			_PasswordUniqueRequired=false;
			}
		try
			{
			_PasswordRequired=Boolean.Parse(GetPropertyValue("passwordRequired"));
			}
		catch
			{
			_PasswordRequired=false;
			}
		try
			{
			// Falls back to DateTime.MaxValue when the attribute is absent or unparseable, which
			// keeps IsGraceLogin false for such users.
			_PasswordExpirationTime=DateTime.Parse(GetPropertyValue("passwordExpirationTime"));
			}
		  catch
		  	{
			_PasswordExpirationTime=DateTime.MaxValue;
		  	}
		try
			{
			_LoginTime=DateTime.Parse(GetPropertyValue("loginTime"));
			}
		catch
			{
			// DateTime.MinValue marks a login time that could not be read.
			_LoginTime=DateTime.MinValue;
			}

		// Each counter falls back to 1 when its attribute is missing or not an integer.
		try
			{
			_PasswordMinimumLength=System.Int32.Parse(GetPropertyValue("passwordMinimumLength"));
			}
		catch
			{
			_PasswordMinimumLength=1;
			}
		try
			{
			_PasswordExpirationInterval=System.Int32.Parse(GetPropertyValue("passwordExpirationInterval"));
			}
		catch
			{
			_PasswordExpirationInterval=1;
			}
		try
			{
			_LoginMaximumSimultaneous=System.Int32.Parse(GetPropertyValue("loginMaximumSimultaneous"));
			}
		catch
			{
			_LoginMaximumSimultaneous=1;
			}
		// The grace limit must be parsed before the remaining count, because the remaining count
		// falls back to it: with a limit of 6 and no remaining value, LoginGraceRemaining also
		// reads 6.
		try
			{
			_LoginGraceLimit=System.Int32.Parse(GetPropertyValue("loginGraceLimit"));
			}
		catch
			{
			_LoginGraceLimit=1;
			}
		try
			{
			_LoginGraceRemaining=System.Int32.Parse(GetPropertyValue("loginGraceRemaining"));
			}
		catch
			{
			_LoginGraceRemaining=_LoginGraceLimit;
			}
		}

	/// <summary>
	/// Get the Value of a specific attribute
	/// This helper method insures that we don't receive the error 'DirectoryEntry is not a valid value' 
	/// when a Null Value is returned from the query
	/// </summary>
	/// <param name="propertyName">Property to get</param>
	/// <returns>string</returns>
	public string GetPropertyValue(string propertyName)
		{
		// A null entry returns empty before any property access is tried.
		if (_deUser==null) 
			{
			return string.Empty;
			}
		string strPropValue=string.Empty;
		try
			{
			//Value is Object type since some control attributes have an Integer value
			object objPropValue = _deUser.Properties[propertyName].Value;
			// An attribute the entry does not have reads as null here and is returned as an empty
			// string.
			if(objPropValue == null)
				{
				return string.Empty;
				}
			// Multi-valued attributes are joined with semicolons and the trailing separator is
			// removed, so the values "a" and "b" become "a;b"; an empty array gives an empty
			// string.
			if(objPropValue.GetType().IsArray)
				{
				Object[] oMul = (Object[])objPropValue;
				for(int i = 0; i < oMul.Length; i++)
					{
					strPropValue += oMul[i].ToString() + ";";
					}
				if(strPropValue.Length > 0)
					{
					strPropValue = strPropValue.Substring(0,strPropValue.Length - 1);
					}
				}
			else
				{
				strPropValue=objPropValue.ToString();	 	
				}
			}
		catch
			{
			// Any failure while reading returns this fixed text instead of throwing, so a caller
			// that parses the result gets a parse failure rather than an exception from here.
			strPropValue="ERROR. COULD NOT BE RETRIEVED";
			}
		// Trimming applies on every path, including the joined value and the error text.
		return strPropValue.Trim();
		} //GetPropertyValue

	/// <summary>
	/// User's FirstName
	/// </summary>
	public string FirstName
		{
		get
			{
			return _GivenName;
			}
		}
	/// <summary>
	/// FullName property
	/// </summary>
	public string FullName
		{
		get
			{
			return _FullName;
			}
		}
	/// <summary>
	/// MessageServer property
	/// </summary>
	public string MessageServer
		{
		get
			{
			return _MessageServer;
			}
		}
	/// <summary>
	/// User's phone number
	/// </summary>
	public string TelephoneNumber
		{
		get
			{
			return _TelephoneNumber;
			}
		}
	/// <summary>
	/// User's email address
	/// </summary>
	public string EmailAddress
		{
		get
			{
			return _EmailAddress;
			}
		}
	/// <summary>
	/// User's last name
	/// </summary>
	public string LastName
		{
		get
			{
			return _SN;
			}
		}
	/// <summary>
	/// User's role
	/// </summary>
	public string Profile
		{
		get
			{
			return _Profile;
			}
		}
	
	/// <summary>
	/// The Boolean flag indicating whether the login name
	/// should be unique (i.e. new password cannot be the one
	/// currently used)
	/// </summary>	
	public	bool PasswordUniqueRequired
		{
		get
			{
			return _PasswordUniqueRequired;
			}
		}
	/// <summary>
	/// The Boolean flag indicating whether the user is required 
	/// to supply a password before logging in
	/// </summary>	
	public	bool PasswordRequired
		{
		get
			{
			return _PasswordRequired;
			}
		}	
	/// <summary>
	/// The minimum password length
	/// </summary>
	private int PasswordMinimumLength 
		{
		get 
			{
			return _PasswordMinimumLength;
			}
		}	
	/// <summary>
	/// The Date when password would expire
	/// </summary>	
	public DateTime PasswordExpirationTime
		{
		get 
			{
			return _PasswordExpirationTime;
			}
		}
	/// <summary>
	/// The password expiration interval  
	/// </summary>	
	private int PasswordExpirationInterval
		{
		get 
			{
			return _PasswordExpirationInterval;
			}
		}
	
	/// <summary>
	/// Time of login
	/// </summary>	
	public DateTime LoginTime 
		{
		get 
			{
			return _LoginTime;
			}
		}
	/// <summary>
	/// LoginMaximum simltaneous login allowed
	/// </summary>	
	public int LoginMaximumSimultaneous 
		{
		get 
			{
			return _LoginMaximumSimultaneous;
			}
		}
	

	/// <summary>
	/// LoginGraceRemaining is the remainder of the number of logins 
	/// allowed after password expiration 
	/// </summary>		
	public	int LoginGraceRemaining
		{
		get
			{
			return _LoginGraceRemaining;
			}
		}
	
	
	/// <summary>
	/// LoginGraceLimit is the maximum number of logins 
	/// allowed after password expiration
	/// </summary>	
	public	int LoginGraceLimit
		{
		get
			{
			return _LoginGraceLimit;
			}
		}

	/// <summary>
	/// Flag if a login is grace one (based on the password expiration date)
	/// as opposed to a regular login
	/// </summary>	
	public bool IsGraceLogin
		{
		get 
			{
			// Compares against the local current time: an expiration already in the past makes the
			// login a grace login, while the MaxValue default never does.
			if ( this._PasswordExpirationTime < DateTime.Now) 
				{
				return true;
				}
			else
				{
				return false;
				}
			}
		}
	
	
	/// <summary>
	/// User's description
	/// </summary>	
	public string Description
		{
		get 
			{
			return _Description;
			}
		}
	/// <summary>
	/// User's CN
	/// </summary>
	public string CN
		{
		get 
			{
			return _CN;
			}
		}
	/// <summary>
	/// User's login ID
	/// </summary>
	public string LoginID
		{
		get
			{
			return _loginID;
			}
		}

	/// <summary>
	/// User's department (full name)
	/// </summary>
	public string Department
		{
		get
			{
			return _Department;
			}
		}

	/// <summary>
	/// User's department number
	/// MMDD/XXXXX/XXXX
	/// </summary>
	public string DepartmentNumber
		{
		get
			{
			return _DepartmentNumber;
			}
		}

	}//klass
}
