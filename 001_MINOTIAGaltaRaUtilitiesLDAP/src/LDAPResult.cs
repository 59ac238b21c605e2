using System;
using System.Web;
using System.DirectoryServices;

namespace MINOTIA.GaltaRa.Utilities.LDAP
{
	/// <summary>
	/// Outcomes of LDAP Login
	/// </summary>
	public abstract class LDAPResult
	{
		internal bool _IsSuccessfulLogin;

		/// <summary>
		/// Determines if the LDAP login was successful
		/// </summary>
		public bool IsSuccessfulLogin
		{
			get
			{
				return _IsSuccessfulLogin;}
		}

		/// <summary>
		/// The constructor is internal, so only this assembly can create results. Each subclass
		/// fixes the flag: failure passes false and success passes true.
		/// </summary>
		internal LDAPResult(bool isSuccess)
		{
			 this._IsSuccessfulLogin = isSuccess ;
		}
	}


	/// <summary>
	///  The results when LDAP authentication fails
	/// </summary>
	public sealed class LDAPResultFailure:LDAPResult
	{
		/// <summary>
		/// Possible reasons within LDAP for failure to login
		/// </summary>
		public enum FailureStatus{
			/// <summary>
			/// The directory server could not be reached
			/// </summary>
			CouldNotEstablishConnection=0,
			/// <summary>
			/// The username entered doesn't exist
			/// </summary>
			NoSuchUser=1,
			/// <summary>
			/// The username entered seems valid, but the password didn't match
			/// </summary>
			InvalidPassword=2,
			/// <summary>
			/// Sorry, password expired
			/// </summary>
			PasswordExpired=3,
			/// <summary>
			/// The error message could not be matched to a known failure
			/// </summary>
			Unknown=4
		}

		private string _ErrorMessage;
		private FailureStatus _FailureStatusCode; 

		/// <summary>
		/// Get error message from LDAP reader
		/// </summary>
		public string ErrorMessage
		{
			get{
				return _ErrorMessage;
			}
		}

		/// <summary>
		/// Disambiguate LDAP logon failures
		/// </summary>
		public FailureStatus FailureStatusCode
		{
			get{
				return _FailureStatusCode;
			}
		}
		/// <summary>
		/// errorMessage must not be null, since calling ToLower on it would throw. The checks below
		/// run in order and the first match wins, so a message containing several of the phrases
		/// gets the earliest status. For example, a message with both "bad password" and "not
		/// operational" becomes InvalidPassword.
		/// </summary>
		internal LDAPResultFailure (string errorMessage):base(false)
		{
			this._ErrorMessage =errorMessage;

			//This code uses the error message to determine the type of error that occurred.  If this section of code is not updated and maintained
			//there is a risk that these failure messages will not be parsed appropriately. 
					
			string lcaseMessage = errorMessage.ToLower();
			// The message was lowercased, so every phrase searched for here must be written in
			// lowercase or it will never match.
			if (lcaseMessage.IndexOf("unwilling to process the request")>=0)
			{
				this._FailureStatusCode = FailureStatus.PasswordExpired;
			}
			else if (lcaseMessage.IndexOf("user does not exist")>=0 )
			{
				this._FailureStatusCode =FailureStatus.NoSuchUser ;
			}
			else if (lcaseMessage.IndexOf("bad password")>=0)
			{
				this._FailureStatusCode = FailureStatus.InvalidPassword;
			}
			else if (lcaseMessage.IndexOf("not operational")>=0)
			{
				this._FailureStatusCode = FailureStatus.CouldNotEstablishConnection;
			}
			else
			{
				// Any text matching none of the phrases, including an empty message, falls through
				// to Unknown.
				this._FailureStatusCode = FailureStatus.Unknown;
			}
		}

	}


	/// <summary>
	/// The results when LDAP authentication succeeds
	/// </summary>
	public sealed class LDAPResultSuccess:LDAPResult
	{
		/// <summary>
		/// Grace login indications from LDAP
		/// </summary>
		public enum SuccessCode{
			/// <summary>
			/// Authentication succeeds and doesn't require any more fooferaw
			/// </summary>
			AllOK=0,
			/// <summary>
			/// The user's password has expired and they have x number of logins to change their LDAP password
			/// </summary>
			IsGraceLogin=1
		}

		//Result of LDAP authentication attempt
		private AuthenticatedUser _authUser;
		//Grace login handling
		private SuccessCode _SuccessStatusCode; 

		/// <summary>
		/// SuccessStatusCode is set once, here, from the user's IsGraceLogin, and has no setter.
		/// </summary>
		internal LDAPResultSuccess(System.DirectoryServices.DirectoryEntry de, string username):base(true)
		{
			_authUser = new AuthenticatedUser(de, username);

			if (_authUser.IsGraceLogin)
			{
				this._SuccessStatusCode = SuccessCode.IsGraceLogin;
			}
			else
			{
				this._SuccessStatusCode = SuccessCode.AllOK;
			}

		}
  
		/// <summary>
		/// Determined whether the LDAP authentication provided information about how close the user is to an audit event.
		/// </summary>
		public SuccessCode SuccessStatusCode
		{
			get{
				return _SuccessStatusCode;}
		}



		/// <summary>
		/// All the LDAP attribute information for the user requesting a logon
		/// </summary>
		public AuthenticatedUser LDAPAuthenticatedUser
		{
			get{ 
				return _authUser;
			}
		}

	}
}
