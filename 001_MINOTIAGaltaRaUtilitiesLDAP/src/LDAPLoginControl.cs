/*
 * Renders an ASP.NET login box that checks a user name and password against LDAP through
 * LDAPAuthenticator, then raises success, failure or cancel events to the hosting page.
 * CreateChildControls builds a layout table of logo, headers, text boxes, validators and buttons,
 * adds a separate panel of password-reset notices and links, and seeds the server settings into
 * view state. The Controls getter moves a posted password out of its text box into a private
 * field. When Submit is clicked, OnBubbleEvent reads that field, tries the primary server and
 * sometimes the secondary, stores the result in session, and either shows a reset notice or raises
 * an event. A later Change Password or Continue click reads that stored result back from session.
 * Nearly every property calls EnsureChildControls first, so the children and the view-state
 * defaults exist before any get or set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.DirectoryServices;
using System.Text;
using Image = System.Web.UI.WebControls.Image;

namespace MINOTIA.GaltaRa.Utilities.LDAP
{	
	/// <summary>
	/// Implementing INamingContainer makes child IDs such as _txtPassword get this control's ID as
	/// a prefix, so two login boxes on one page post back under different names.
	/// </summary>
	[ToolboxData("<{0}:LDAPLoginControl runat=server width=70%></{0}:LDAPLoginControl>")]
	public sealed class LDAPLoginControl : WebControl, INamingContainer
	{
		/// <summary>
		/// Wraps the layout table from BuildControlTable; its CSS class is exposed as
		/// WrapperContainerStyle and its height is copied from Height once, when the children are
		/// built.
		/// </summary>
		private Panel _pnlContainer;
		private Image _imgLogo;
		private TextBox _txtUserName;
		private TextBox _txtPassword;
		private RequiredFieldValidator _valTxtUserName;
		private RequiredFieldValidator _valTxtPassword;
		private Button _btnSubmit;
		private Button _btnCancel;
		/// <summary>
		/// Shows the ErrorMessage of a failed login; it is cleared at the start of every Submit
		/// that passes the empty-field check.
		/// </summary>
		private Label _lblServerMessage;

		private Label _lblHeader1;
		private Label _lblHeader2;
		private Label _lblUserName;
		private Label _lblPassword;

		/// <summary>
		/// Holds the OpenChangePassword script, the three notice labels and the two link buttons;
		/// OnBubbleEvent reads its Visible flag to decide whether a login may stop here and show a
		/// reset notice.
		/// </summary>
		private Panel _pnlPasswordResetProcedure;
		private Label _lblGraceLoginPasswordResetInfo;
		private Label _lblExpiredPasswordResetInfo;
		private Label _lblExpiringPasswordResetInfo;
		/// <summary>
		/// The reset URL for this link is kept in its ToolTip, which FixPasswordResetPostbackParam
		/// copies into the client click script.
		/// </summary>
		private LinkButton _lbResetPassword;
		private LinkButton _lbContinue;
		/// <summary>
		/// Receives the posted password from the Controls getter so the text box can be blanked.
		/// After each authentication attempt it is set back to an empty string, which lets the
		/// getter capture again on the next post.
		/// </summary>
		private string _password;
		/// <summary>
		/// Backing delegates for the three public events; each is invoked only after a null check,
		/// so an unhandled event is simply skipped, except Cancel, which then redirects.
		/// </summary>
		private EventHandler _onSuccess;
		private EventHandler _onFailure;
		private EventHandler _onCancelButtonClick;

		/// <summary>
		/// CSS class names used as defaults for the child controls; GetDefaultCSS writes rules
		/// under these same names, so renaming a constant needs the matching change in that
		/// stylesheet text.
		/// </summary>
		private struct DefaultStyles
		{
			public const string DefaultContainerStyle = "DefaultContainerStyle";
			public const string DefaultTextStyle = "DefaultTextStyle";
			public const string DefaultTextStyleBold = "DefaultTextStyleBold";
			public const string DefaultHeader1Style = "DefaultHeader1Style";
			public const string DefaultHeader2Style = "DefaultHeader2Style";
			public const string DefaultButtonStyle = "DefaultButtonStyle";
			public const string DefaultLogoStyle = "DefaultLogoStyle";
			public const string DefaultPasswordResetProcedureStyle = "DefaultPasswordResetProcedureStyle";
		}
		/// <summary>
		/// Property defaults, written into the child controls by CreateChildControls.
		/// </summary>
		private struct DefaultValues
		{
			public const string DefaultHeader1Text = "Log In";
			public const string DefaultHeader2Text = "(Please use MINOTIA Novell ID and password)";
			public const string DefaultUserNameLabelText = "Username:";
			public const string DefaultPasswordLabelText = "Password:";
			public const string DefaultUserNameValidatorText = "Required!";
			public const string DefaultPasswordResetURL = "http://passwords.example";
			public const string DefaultPasswordValidatorText = "Required!";
			public const string DefaultSubmitButtonText = "Submit";
			public const string DefaultCancelButtonText = "Cancel";
			public const string DefaultLogoImageURL = "http://images.example/logo.gif";
			public const string DefaultLogoImageAltText = "Logo";
			/// <summary>
			/// The server, port and notice-day defaults are not written into a child control;
			/// CreateChildControls puts them into view state, and only when that key is still
			/// empty.
			/// </summary>
			public const string DefaultLDAPServerPrimary = "ldap.example";
			public const int DefaultLDAPServerPrimaryPort = 636;
			public const string DefaultLDAPServerSecondary = "ldap2.example";
			public const int DefaultLDAPServerSecondaryPort = 636;
			public const string DefaultGraceLoginPasswordResetText = "If you would like to change your password now, please click the <b>\"Change Password\"</b> link below. If you experience trouble changing your password, please call the ITS Helpdesk (555-0100). If you would like to login without changing your password, click the <b>\"Continue\"</b> link below.";
			public const string DefaultExpiringPasswordResetText = "If you would like to change your password now, please click the <b>\"Change Password\"</b> link below. If you experience trouble changing your password, please call the ITS Helpdesk (555-0100). If you would like to login without changing your password, click the <b>\"Continue\"</b> link below.";
			/// <summary>
			/// Read in OnBubbleEvent as the number of days ahead within which a successful login
			/// shows the expiring-password notice.
			/// </summary>
			public const short DefaultExpiringPasswordNoticeDisplayDays = 7; //days
			public const string DefaultExpiredPasswordResetText = "Please click the <b>\"Change Password\"</b> link below to change your password. If the problem persists, then your account may have been locked out and you must call the ITS Helpdesk (555-0100) to have it unlocked.";			
		}

		[Bindable(true), Category("Behavior"), DefaultValue(true)]
		public override bool EnableViewState
		{
			get
			{
				// Building the children here means view-state handling sees the complete child
				// tree, including the seeded server settings, whenever this flag is read.
				EnsureChildControls();
				return base.EnableViewState;
			}
		}

		[Bindable(true), Category("Behavior"), DefaultValue(true)]
		public bool ShowLogo
		{
			get{EnsureChildControls(); return _imgLogo.Visible;}
			set{EnsureChildControls(); _imgLogo.Visible = value;}
		}

		[Bindable(true), Category("Behavior"), DefaultValue(true)]
		public bool ShowServerMessage
		{
			get{EnsureChildControls(); return _lblServerMessage.Visible;}
			set{EnsureChildControls(); _lblServerMessage.Visible = value;}
		}

		[Bindable(true), Category("Behavior"), DefaultValue(true)]
		public bool ShowPasswordResetProcedures
		{
			// With the panel hidden, grace and expiring logins go straight to OnSuccess, and an
			// expired password is reported through the server message and OnFailure like any other
			// failure.
			get{EnsureChildControls(); return _pnlPasswordResetProcedure.Visible;}
			set{EnsureChildControls(); _pnlPasswordResetProcedure.Visible = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultLDAPServerPrimary)]
		public string LDAPServerPrimary
		{
			// The server settings live in view state rather than in a child control.
			// EnsureChildControls runs CreateChildControls, which seeds a default when the key is
			// empty, so ToString has a value to read.
			get{EnsureChildControls(); return ViewState["LDAPServerPrimary"].ToString();}
			set{EnsureChildControls(); ViewState["LDAPServerPrimary"] = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultLDAPServerPrimaryPort)]
		public int LDAPServerPrimaryPort
		{
			// The setter stores the int, and the getter parses its string form back, so the value
			// round-trips through view state as a number.
			get{EnsureChildControls(); return int.Parse(ViewState["LDAPServerPrimaryPort"].ToString());}
			set{EnsureChildControls(); ViewState["LDAPServerPrimaryPort"] = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultLDAPServerSecondary)]
		public string LDAPServerSecondary
		{
			// Used only for a retry when the primary server answers InvalidPassword; see the check
			// in OnBubbleEvent.
			get{EnsureChildControls(); return ViewState["LDAPServerSecondary"].ToString();}
			set{EnsureChildControls(); ViewState["LDAPServerSecondary"] = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultLDAPServerSecondaryPort)]
		public int LDAPServerSecondaryPort
		{
			get{EnsureChildControls(); return int.Parse(ViewState["LDAPServerSecondaryPort"].ToString());}
			set{EnsureChildControls(); ViewState["LDAPServerSecondaryPort"] = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultExpiringPasswordNoticeDisplayDays)]
		public short ExpiringPasswordNoticeDisplayDays
		{
			// Stored as a short and parsed back the same way; OnBubbleEvent reads the view-state
			// key directly instead of going through this property.
			get{EnsureChildControls(); return short.Parse(ViewState["ExpiringPasswordNoticeDisplayDays"].ToString());}
			set{EnsureChildControls(); ViewState["ExpiringPasswordNoticeDisplayDays"] = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultExpiringPasswordResetText)]
		public string ExpiringPasswordResetText
		{
			// On an expiring-password login, OnBubbleEvent puts a line with the expiration time in
			// front of this text.
			get{EnsureChildControls(); return _lblExpiringPasswordResetInfo.Text;}
			set{EnsureChildControls(); _lblExpiringPasswordResetInfo.Text = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultGraceLoginPasswordResetText)]
		public string GraceLoginPasswordResetText
		{
			get{EnsureChildControls(); return _lblGraceLoginPasswordResetInfo.Text;}
			set{EnsureChildControls(); _lblGraceLoginPasswordResetInfo.Text = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultExpiredPasswordResetText)]
		public string ExpiredPasswordResetText
		{
			get{EnsureChildControls(); return _lblExpiredPasswordResetInfo.Text;}
			set{EnsureChildControls(); _lblExpiredPasswordResetInfo.Text = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultPasswordResetURL)]
		public string PasswordResetURL
		{
			// Reading or setting the reset URL goes through the link's ToolTip, so the URL also
			// appears as the link's hover text.
			get{EnsureChildControls(); return _lbResetPassword.ToolTip;}
			set{EnsureChildControls(); _lbResetPassword.ToolTip = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultLogoImageURL)]
		public string LogoURL
		{
			get{EnsureChildControls(); return _imgLogo.ImageUrl;}
			set{EnsureChildControls(); _imgLogo.ImageUrl = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultCancelButtonText)]
		public string CancelButtonText
		{
			get{EnsureChildControls(); return _btnCancel.Text;}
			set{EnsureChildControls(); _btnCancel.Text = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultValues.DefaultSubmitButtonText)]
		public string SubmitButtonText
		{
			get{EnsureChildControls(); return _btnSubmit.Text;}
			set{EnsureChildControls(); _btnSubmit.Text = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue("")]
		public string PasswordTextBoxText
		{
			// Write-only. The value lands in the password box, and the next read of Controls moves
			// it into _password if that field is empty.
			set{EnsureChildControls(); _txtPassword.Text = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( "" )]
		public string UserNameTextBoxText
		{
			get{EnsureChildControls(); return _txtUserName.Text;}
			set{EnsureChildControls(); _txtUserName.Text = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultValues.DefaultPasswordValidatorText )]
		public string PassowrdValidatorText
		{
			get{EnsureChildControls(); return _valTxtPassword.Text;}
			set{EnsureChildControls(); _valTxtPassword.Text = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultValues.DefaultUserNameValidatorText )]
		public string UserNameValidatorText
		{
			get{EnsureChildControls(); return _valTxtUserName.Text;}
			set{EnsureChildControls(); _valTxtUserName.Text = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultValues.DefaultPasswordLabelText )]
		public string PasswordLabelText
		{
			get{EnsureChildControls(); return _lblPassword.Text;}
			set{EnsureChildControls(); _lblPassword.Text = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultValues.DefaultUserNameLabelText )]
		public string UserNameLabelText
		{
			get{EnsureChildControls(); return _lblUserName.Text;}
			set{EnsureChildControls(); _lblUserName.Text = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( "Please use the MINOTIA Novell ID and password" )]
		public string Header2Text
		{
			get{EnsureChildControls();return _lblHeader2.Text;}
			set{EnsureChildControls();_lblHeader2.Text = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( "Login" )]
		public string Header1Text
		{
			get{EnsureChildControls();return _lblHeader1.Text;}
			set{EnsureChildControls();_lblHeader1.Text = value;}
		}

		[Bindable(true), Category("Appearance"), DefaultValue(DefaultStyles.DefaultPasswordResetProcedureStyle)]
		public string PasswordResetProcedureStyle
		{
			// These style properties each set one child's CssClass. The defaults name classes that
			// GetDefaultCSS emits, so a custom class needs its own stylesheet rule on the page.
			get{EnsureChildControls(); return _pnlPasswordResetProcedure.CssClass;}
			set{EnsureChildControls(); _pnlPasswordResetProcedure.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultTextStyle)]
		public string ServerMessageStyle
		{
			get{EnsureChildControls();return _lblServerMessage.CssClass;}
			set{EnsureChildControls();_lblServerMessage.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultButtonStyle )]
		public string CancelButtonStyle
		{
			get{EnsureChildControls();return _btnCancel.CssClass;}
			set{EnsureChildControls();_btnCancel.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultButtonStyle )]
		public string SubmitButtonStyle
		{
			get{EnsureChildControls();return _btnSubmit.CssClass;}
			set{EnsureChildControls();_btnSubmit.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultTextStyle )]
		public string PasswordValidatorStyle
		{
			get{EnsureChildControls();return _valTxtPassword.CssClass;}
			set{EnsureChildControls();_valTxtPassword.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultTextStyle )]
		public string PasswordTextBoxStyle
		{
			get{EnsureChildControls();return _txtPassword.CssClass;}
			set{EnsureChildControls();_txtPassword.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultTextStyleBold )]
		public string PasswordLabelStyle
		{
			get{EnsureChildControls();return _lblPassword.CssClass;}
			set{EnsureChildControls();_lblPassword.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultTextStyle )]
		public string UserNameValidatorStyle
		{
			get{EnsureChildControls();return _valTxtUserName.CssClass;}
			set{EnsureChildControls();_valTxtUserName.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultTextStyle )]
		public string UserNameTextBoxStyle
		{
			get{EnsureChildControls();return _txtUserName.CssClass;}
			set{EnsureChildControls();_txtUserName.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultTextStyleBold )]
		public string UserNameLabelStyle
		{
			get{EnsureChildControls();return _lblUserName.CssClass;}
			set{EnsureChildControls();_lblUserName.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultHeader2Style )]
		public string Header2Style
		{
			get{EnsureChildControls();return _lblHeader2.CssClass;}
			set{EnsureChildControls();_lblHeader2.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultHeader1Style )]
		public string Header1Style
		{
			get{EnsureChildControls();return _lblHeader1.CssClass;}
			set{EnsureChildControls();_lblHeader1.CssClass = value;}
		}

		[Bindable(true), Category ( "Appearance" ), DefaultValue( DefaultStyles.DefaultContainerStyle )]
		public string WrapperContainerStyle
		{
			get{EnsureChildControls();return _pnlContainer.CssClass;}
			set{EnsureChildControls();_pnlContainer.CssClass = value;}
		}

		public override Unit Height
		{
			// CreateChildControls copies this height into the container panel when it builds the
			// children. A height set after that point does not reach the panel.
			get {return base.Height;}
		}
	
		/// <summary>
		/// OnSuccess and OnFailure are raised with the LDAPResult as sender, not this control, so
		/// handlers cast sender to LDAPResultSuccess or LDAPResultFailure. For Change Password and
		/// Continue clicks the sender comes from session through an as cast, and it is null if the
		/// stored result is of the other type.
		/// </summary>
		public event EventHandler OnFailure
		{
			add{_onFailure += value;}
			remove{_onFailure -= value;}
		}
		public event EventHandler OnSuccess
		{
			add{_onSuccess += value;}
			remove{_onSuccess -= value;}
		}
		/// <summary>
		/// If no handler is attached, a Cancel click redirects to the current URL instead.
		/// </summary>
		public event EventHandler OnCancelButtonClick
		{
			add{_onCancelButtonClick += value;}
			remove{_onCancelButtonClick -= value;}
		}

		/// <summary>
		/// Every read of the child collection, by the page framework or by this class, first checks
		/// whether a posted password is waiting in the text box.
		/// </summary>
		public override ControlCollection Controls
		{
			get
			{
				// The box is null until CreateChildControls has run, so reads made while the
				// children are being built skip the capture.
				if( this._txtPassword != null )
				{
					if(this._txtPassword.Text.Length > 0)
					{
						// Captures only when _password is empty, so a value already taken this
						// request is not overwritten. The box is then blanked, and later reads
						// find it empty.
						if(this._password == null || this._password.Length == 0)
						{
							this._password = this._txtPassword.Text;
							this._txtPassword.Text = "";
						}
					}
				}
				return base.Controls;
			}
		}

		/// <summary>
		/// For an id containing txtPassword, the lookup first reads Controls, which runs the
		/// capture in that getter. The caller therefore gets a blanked box, and _password is
		/// already filled.
		/// </summary>
		public override Control FindControl(string id)
		{
			if(id != null && id.IndexOf("txtPassword") >= 0)
			{
				ControlCollection cc = this.Controls;
			}
			return base.FindControl (id);
		}

		/// <summary>
		/// Receives click events bubbled up from the child buttons and link buttons and routes them
		/// by source. It returns false only when Submit finds an empty user name or password, which
		/// lets the event keep bubbling; every other path returns true.
		/// </summary>
		protected override bool OnBubbleEvent(object source, EventArgs args)
		{
			// Response.Redirect with a URL alone ends the current request, so without a session
			// the code below never runs and the page is simply reloaded.
			if(HttpContext.Current.Session == null) HttpContext.Current.Response.Redirect(HttpContext.Current.Request.Url.ToString());
			// Per-session key for the last LDAPResult; a session ID of abc gives the key
			// LR__abc__LR.
			string sessionKey = "LR__" + HttpContext.Current.Session.SessionID + "__LR";

			// Only Submit and Cancel may arrive with no stored result. A click from either link
			// button with nothing in session reloads the page, because those branches read the
			// stored result.
			if(source != this._btnSubmit && source != this._btnCancel && HttpContext.Current.Session[sessionKey] == null)
			{
				HttpContext.Current.Response.Redirect(HttpContext.Current.Request.Url.ToString());
			}

			//login
			if(source.Equals(_btnSubmit))
			{
				// The user name is checked first, so when both fields are empty only the user-name
				// validator is flagged. The trim makes a password of only spaces count as empty.
				if(this._txtUserName == null || this._txtUserName.Text.Trim().Length == 0 || this._password == null || this._password.Trim().Length == 0)
				{
					if(this._txtUserName == null || this._txtUserName.Text.Trim().Length == 0)
					{
						this._valTxtUserName.IsValid = false;
					}
					else
					{
						this._valTxtPassword.IsValid = false;
					}
					// Returning false leaves the click unhandled here, and the validators now
					// marked invalid show their text on the re-rendered page.
					return false;
				}

				// Clears any earlier failure message and validator state before a new attempt.
				this._lblServerMessage.Text = "";
				this._valTxtPassword.IsValid = true;

				// The user name is trimmed, but the password is passed exactly as captured.
				LDAPResult ldapLoginResult = LDAPAuthenticator.Authenticate(ViewState["LDAPServerPrimary"].ToString(), int.Parse(ViewState["LDAPServerPrimaryPort"].ToString()), _txtUserName.Text.Trim(), _password);
				// The secondary server is tried only when the primary reports InvalidPassword
				// and both secondary settings exist. Any other failure, such as an expired
				// password, is kept from the primary as it is. A failed result is assumed to be an
				// LDAPResultFailure.
				if(!ldapLoginResult.IsSuccessfulLogin && ((LDAPResultFailure)ldapLoginResult).FailureStatusCode == LDAPResultFailure.FailureStatus.InvalidPassword && ViewState["LDAPServerSecondaryPort"] != null && ViewState["LDAPServerSecondary"] != null)
				{
					ldapLoginResult = LDAPAuthenticator.Authenticate(ViewState["LDAPServerSecondary"].ToString(), int.Parse(ViewState["LDAPServerSecondaryPort"].ToString()), _txtUserName.Text.Trim(), _password);
				}
				// The result is stored before any branching, so a later Change Password or
				// Continue click can raise the matching event with it.
				HttpContext.Current.Session[sessionKey] = ldapLoginResult;
				// Emptying the field lets the Controls getter capture a fresh password on the next
				// post.
				_password = "";

				if( ldapLoginResult.IsSuccessfulLogin )
				{
					LDAPResultSuccess successResult = (LDAPResultSuccess)ldapLoginResult;
					// A grace login only turns into a reset prompt when the reset panel is shown;
					// otherwise it falls through to the expiry-date test and then to OnSuccess.
					if(successResult.SuccessStatusCode == LDAPResultSuccess.SuccessCode.IsGraceLogin && this._pnlPasswordResetProcedure.Visible)
					{
						// The expiration line goes in front of the current label text, and the
						// label, link buttons and disabled inputs below take the place of an
						// immediate OnSuccess.
						this._lblGraceLoginPasswordResetInfo.Text = "This is a grace login. Your password expired on: " + successResult.LDAPAuthenticatedUser.PasswordExpirationTime.ToString() + "<br>" + this._lblGraceLoginPasswordResetInfo.Text;
						this._lblGraceLoginPasswordResetInfo.Visible = true;
						this._lblExpiredPasswordResetInfo.Visible = false;
						this._lblExpiringPasswordResetInfo.Visible = false;
						this._lbResetPassword.Visible = true;
						this._lbContinue.Visible = true;
						// With the inputs and Submit disabled, the user can only go on through
						// Change Password or Continue, and both read the stored success from
						// session.
						this._txtUserName.Enabled = false;
						this._txtPassword.Enabled = false;
						this._btnSubmit.Enabled = false;
						this._valTxtPassword.Visible = false;
						this.FixPasswordResetPostbackParam();
					}
					else if(successResult.LDAPAuthenticatedUser.PasswordExpirationTime <= DateTime.Now.AddDays(short.Parse(ViewState["ExpiringPasswordNoticeDisplayDays"].ToString())) && this._pnlPasswordResetProcedure.Visible)
					{
						this._lblExpiringPasswordResetInfo.Text = "Your password expires on: " + successResult.LDAPAuthenticatedUser.PasswordExpirationTime.ToString() + "<br>" + this._lblExpiringPasswordResetInfo.Text;
						this._lblGraceLoginPasswordResetInfo.Visible = false;
						this._lblExpiredPasswordResetInfo.Visible = false;
						this._lblExpiringPasswordResetInfo.Visible = true;
						this._lbResetPassword.Visible = true;
						this._lbContinue.Visible = true;
						this._valTxtPassword.Visible = false;
						this._txtUserName.Enabled = false;
						this._btnSubmit.Enabled = false;
						this._txtPassword.Enabled = false;
						this.FixPasswordResetPostbackParam();
					}
					else if(this._onSuccess != null)
					{
						this._onSuccess(successResult, args);
					}
				}
				else
				{
					// A result that is not a successful login is cast to LDAPResultFailure here.
					LDAPResultFailure failureResult = (LDAPResultFailure)ldapLoginResult;
					// An expired password shows Change Password but hides Continue, and that
					// hidden Continue is what later marks the stored result as a failure.
					if(failureResult.FailureStatusCode == LDAPResultFailure.FailureStatus.PasswordExpired && this._pnlPasswordResetProcedure.Visible)
					{
						this._lblExpiredPasswordResetInfo.Text = "Your password has expired. <br>" + this._lblExpiredPasswordResetInfo.Text;
						this._lblGraceLoginPasswordResetInfo.Visible = false;
						this._lblExpiredPasswordResetInfo.Visible = true;
						this._lblExpiringPasswordResetInfo.Visible = false;
						this._lbResetPassword.Visible = true;
						this._lbContinue.Visible = false;
						this._txtUserName.Enabled = false;
						this._btnSubmit.Enabled = false;
						this._txtPassword.Enabled = false;
						this.FixPasswordResetPostbackParam();
					}
					else
					{
						// Every other failure, including an expired password while the reset panel
						// is hidden, shows the server's message and raises OnFailure.
						this._lblServerMessage.Text = failureResult.ErrorMessage;
						if(this._onFailure != null)
						{
							this._onFailure(failureResult, args);
						}
					}
				}
			}
			else if(source == this._lbResetPassword)
			{
				// Continue's visibility, as restored on this postback, tells which kind of result
				// is in session: it is visible after a grace or expiring login, which are
				// successes, and hidden after an expired password.
				if(this._lbContinue.Visible)
				{
					if(this._onSuccess != null)
					{
						this._onSuccess(HttpContext.Current.Session[sessionKey] as LDAPResultSuccess, args);
					}
				}
				else
				{
					if(this._onFailure != null)
					{
						this._onFailure(HttpContext.Current.Session[sessionKey] as LDAPResultFailure, args);
					}
				}
			}
			else if(source == this._lbContinue)
			{
				// Continue exists only after a successful grace or expiring login, so it raises
				// OnSuccess with that stored result.
				if(this._onSuccess != null)
				{
					this._onSuccess(HttpContext.Current.Session[sessionKey] as LDAPResultSuccess, args);
				}
			}
			else if(source == this._btnCancel)
			{
				// Cancel has CausesValidation off, so it reaches this branch even when the text
				// boxes are empty.
				if(this._onCancelButtonClick != null)
				{
					this._onCancelButtonClick(source, args);
				}
				else
				{
					HttpContext.Current.Response.Redirect(HttpContext.Current.Request.Url.ToString());
				}
			}

			return true;
		}

		/// <summary>
		/// Adds a client click that calls OpenChangePassword, defined by the script literal in the
		/// reset panel, with the URL kept in the ToolTip. The handler does not cancel the click, so
		/// the link's own postback still follows and reaches the Change Password branch of
		/// OnBubbleEvent.
		/// </summary>
		private void FixPasswordResetPostbackParam()
		{
			this._lbResetPassword.Attributes.Add("OnClick", "javascript:OpenChangePassword('" + this._lbResetPassword.ToolTip + "');");
		}
			
		/// <summary>
		/// Builds every child control with its default text and CSS class, assembles the layout
		/// table, and adds three top-level children: the default stylesheet literal, the container
		/// panel and the reset panel. It then seeds the LDAP settings into view state. Properties
		/// that set child text must run after this, which is why each calls EnsureChildControls.
		/// </summary>
		protected override void CreateChildControls()
		{
			//child controls
			_imgLogo = new Image();
			_imgLogo.ImageUrl = DefaultValues.DefaultLogoImageURL;
			_imgLogo.AlternateText = DefaultValues.DefaultLogoImageAltText;
			_imgLogo.ID = "_imgLogo";
			_imgLogo.CssClass = DefaultStyles.DefaultLogoStyle;

			_lblHeader1 = new Label();
			_lblHeader1.Text = DefaultValues.DefaultHeader1Text;
			_lblHeader1.CssClass = DefaultStyles.DefaultHeader1Style;
			_lblHeader1.ID = "_lblHeader1";

			_lblHeader2 = new Label();
			_lblHeader2.Text = DefaultValues.DefaultHeader2Text;
			_lblHeader2.CssClass = DefaultStyles.DefaultHeader2Style;
			_lblHeader2.ID = "_lblHeader2";

			_lblUserName = new Label();
			_lblUserName.Text = DefaultValues.DefaultUserNameLabelText;
			_lblUserName.CssClass = DefaultStyles.DefaultTextStyleBold;
			_lblUserName.ID = "_lblUserName";

			_lblPassword = new Label();
			_lblPassword.Text = DefaultValues.DefaultPasswordLabelText;
			_lblPassword.CssClass = DefaultStyles.DefaultTextStyleBold;
			_lblPassword.ID = "_lblPassword";

			_txtUserName = new TextBox();
			_txtUserName.Width = Unit.Percentage(100);
			_txtUserName.CssClass = DefaultStyles.DefaultTextStyle;
			_txtUserName.ID = "_txtUserName";
			_txtUserName.TabIndex = 1;
			// Both boxes accept at most 20 characters in the browser.
			_txtUserName.MaxLength = 20;

			_txtPassword = new TextBox();
			_txtPassword.Width = Unit.Percentage(100);
			_txtPassword.TextMode = TextBoxMode.Password;
			_txtPassword.CssClass = DefaultStyles.DefaultTextStyle;
			_txtPassword.ID = "_txtPassword";
			_txtPassword.TabIndex = 2;
			_txtPassword.MaxLength = 20;

			_valTxtUserName = new RequiredFieldValidator();
			// Each RequiredFieldValidator has client script enabled, so an empty field is usually
			// caught in the browser before the server-side check in OnBubbleEvent runs.
			_valTxtUserName.ControlToValidate = _txtUserName.UniqueID;
			_valTxtUserName.EnableClientScript = true;
			_valTxtUserName.Display = ValidatorDisplay.Dynamic;
			_valTxtUserName.Text = DefaultValues.DefaultUserNameValidatorText;
			_valTxtUserName.ForeColor = Color.Red;
			_valTxtUserName.CssClass = DefaultStyles.DefaultTextStyle;
			_valTxtUserName.ID = "_valTxtUserName";

			_valTxtPassword = new RequiredFieldValidator();
			_valTxtPassword.Text = DefaultValues.DefaultPasswordValidatorText;
			_valTxtPassword.ControlToValidate = _txtPassword.UniqueID;
			_valTxtPassword.EnableClientScript = true;
			_valTxtPassword.Display = ValidatorDisplay.Dynamic;
			_valTxtPassword.CssClass = DefaultStyles.DefaultTextStyle;
			_valTxtPassword.ForeColor = Color.Red;
			_valTxtPassword.ID = "_valTxtPassword";

			_btnSubmit = new Button();
			_btnSubmit.Text = DefaultValues.DefaultSubmitButtonText;
			_btnSubmit.CssClass = DefaultStyles.DefaultButtonStyle;
			_btnSubmit.ID = "_btnSubmit";
			_btnSubmit.TabIndex = 3;

			_btnCancel = new Button();
			_btnCancel.Text = DefaultValues.DefaultCancelButtonText;
			_btnCancel.CssClass = DefaultStyles.DefaultButtonStyle;
			_btnCancel.ID = "_btnCancel";
			_btnCancel.TabIndex = 4;
			// Cancel and both link buttons skip validation, so they still post when the user name
			// or password box is empty.
			_btnCancel.CausesValidation = false;

			_lblServerMessage = new Label();
			_lblServerMessage.CssClass = DefaultStyles.DefaultTextStyle;
			_lblServerMessage.ForeColor = Color.Red;
			_lblServerMessage.ID = "_lblServerMessage";

			// Added first, so the default style block renders ahead of the login table that uses
			// its classes.
			this.Controls.Add(new LiteralControl(this.GetDefaultCSS()));

			this._pnlPasswordResetProcedure = new Panel();
			this._pnlPasswordResetProcedure.Width = Unit.Percentage(100);
			this._pnlPasswordResetProcedure.CssClass = DefaultStyles.DefaultPasswordResetProcedureStyle;
			
			// OpenChangePassword opens the given URL in a window named changepassword, so repeated
			// clicks reuse the same browser window.
			string js = @"<br><script language='JavaScript'>
				function OpenChangePassword(url)
				{
					var win = window.open(url, 'changepassword');	
					win.focus();
					return true;
				}
			</script>";
			this._pnlPasswordResetProcedure.Controls.Add(new LiteralControl(js));

			this._lblGraceLoginPasswordResetInfo = new Label();
			// All three notice labels start hidden; OnBubbleEvent shows at most one of them,
			// depending on the login result.
			this._lblGraceLoginPasswordResetInfo.Visible = false;
			this._lblGraceLoginPasswordResetInfo.Text = DefaultValues.DefaultGraceLoginPasswordResetText;
			this._pnlPasswordResetProcedure.Controls.Add(this._lblGraceLoginPasswordResetInfo);

			this._lblExpiredPasswordResetInfo = new Label();
			this._lblExpiredPasswordResetInfo.Visible = false;
			this._lblExpiredPasswordResetInfo.Text = DefaultValues.DefaultExpiredPasswordResetText;
			this._pnlPasswordResetProcedure.Controls.Add(this._lblExpiredPasswordResetInfo);

			this._lblExpiringPasswordResetInfo = new Label();
			this._lblExpiringPasswordResetInfo.Visible = false;
			this._lblExpiringPasswordResetInfo.Text = DefaultValues.DefaultExpiringPasswordResetText;
			this._pnlPasswordResetProcedure.Controls.Add(this._lblExpiringPasswordResetInfo);

			this._pnlPasswordResetProcedure.Controls.Add(new LiteralControl("<br><br>"));
			this._lbResetPassword = new LinkButton();
			this._lbResetPassword.Font.Bold = true;
			this._lbResetPassword.ForeColor = Color.Blue;
			this._lbResetPassword.Text = "Change Password";
			this._lbResetPassword.Visible = false;
			this._lbResetPassword.CausesValidation = false;
			// The default reset URL goes into the ToolTip, where PasswordResetURL and
			// FixPasswordResetPostbackParam read it.
			this._lbResetPassword.ToolTip = DefaultValues.DefaultPasswordResetURL;
			this._pnlPasswordResetProcedure.Controls.Add(this._lbResetPassword);

			this._pnlPasswordResetProcedure.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));
			this._lbContinue = new LinkButton();
			this._lbContinue.Text = "Continue";
			this._lbContinue.CausesValidation = false;
			this._lbContinue.Font.Bold = true;
			this._lbContinue.Visible = false;
			this._lbContinue.ForeColor = Color.Blue;
			this._pnlPasswordResetProcedure.Controls.Add(this._lbContinue);


			this._pnlContainer = new Panel();
			this._pnlContainer.Width = Unit.Percentage(100);
			// This reads the Height override, which returns the base value set on the control.
			this._pnlContainer.Height = Height;
			this._pnlContainer.CssClass = DefaultStyles.DefaultContainerStyle;
			this._pnlContainer.Controls.Add(this.BuildControlTable());
			
			//add child controls
			this.Controls.Add(this._pnlContainer);
			// The reset panel is added after the container, so its notices render below the login
			// table.
			this.Controls.Add(this._pnlPasswordResetProcedure);

			//set defaults, keeping any value already restored from view state on a postback
			if(ViewState["LDAPServerPrimary"] == null) ViewState["LDAPServerPrimary"] = DefaultValues.DefaultLDAPServerPrimary;
			if(ViewState["LDAPServerPrimaryPort"] == null) ViewState["LDAPServerPrimaryPort"] = DefaultValues.DefaultLDAPServerPrimaryPort;
			if(ViewState["LDAPServerSecondary"] == null) ViewState["LDAPServerSecondary"] = DefaultValues.DefaultLDAPServerSecondary;
			if(ViewState["LDAPServerSecondaryPort"] == null) ViewState["LDAPServerSecondaryPort"] = DefaultValues.DefaultLDAPServerSecondaryPort;
			// These seeded keys are what the view-state getters and OnBubbleEvent parse; after
			// this block all five are non-null, so the secondary-server retry check finds both of
			// its keys.
			if(ViewState["ExpiringPasswordNoticeDisplayDays"] == null) ViewState["ExpiringPasswordNoticeDisplayDays"] = DefaultValues.DefaultExpiringPasswordNoticeDisplayDays;
			
		}

		/// <summary>
		/// Builds a five-column grid. A first row fixes the column widths, the logo cell spans the
		/// next five rows, and the message and spacer rows span all five columns.
		/// </summary>
		private Table BuildControlTable()
		{
			Table t = new Table();
			t.Width = Unit.Percentage(100);
			t.HorizontalAlign = HorizontalAlign.Center;
			t.BorderStyle = BorderStyle.Solid;

			//build cell width templates
			TableRow trWidthTemplate = new TableRow();
			// The template row sets column widths of 15, 25, 25, 20 and 15 percent, summing to
			// 100, with a non-breaking space in each cell so the cells render.
			t.Rows.Add(trWidthTemplate);
			TableCell cwtLogo = new TableCell();
			cwtLogo.Width = Unit.Percentage(15);
			cwtLogo.Text = "&nbsp;";
			trWidthTemplate.Cells.Add(cwtLogo); 

			TableCell cwtUserName = new TableCell();
			cwtUserName.Width = Unit.Percentage(25);
			cwtUserName.Text = "&nbsp;";
			trWidthTemplate.Cells.Add(cwtUserName); 

			TableCell cwtPassword = new TableCell();
			cwtPassword.Width = Unit.Percentage(25);
			cwtPassword.Text = "&nbsp;";
			trWidthTemplate.Cells.Add(cwtPassword); 

			TableCell cwtButton = new TableCell();
			cwtButton.Width = Unit.Percentage(20);
			cwtButton.Text = "&nbsp;";
			trWidthTemplate.Cells.Add(cwtButton); 

			TableCell cwtServerMessage = new TableCell();
			cwtServerMessage.Width = Unit.Percentage(15);
			cwtServerMessage.Text = "&nbsp;";
			trWidthTemplate.Cells.Add(cwtServerMessage); 
			//end template

			//header
			TableRow trH = new TableRow();
			t.Rows.Add(trH);

			TableCell cH1 = new TableCell();
			// The logo spans the header, subheader, user-name, password and button rows. Each of
			// those rows therefore adds only four columns itself; for example, label, box and a
			// two-column validator cell make four, plus the logo makes five.
			cH1.RowSpan = 5;
			cH1.HorizontalAlign = HorizontalAlign.Center;
			cH1.Controls.Add(this._imgLogo);
			trH.Cells.Add(cH1);

			TableCell cH2 = new TableCell();
			// Header 1 spans the three middle columns, and a blank cell fills the fifth.
			cH2.ColumnSpan = 3;
			cH2.HorizontalAlign = HorizontalAlign.Center;
			cH2.Controls.Add(this._lblHeader1);
			trH.Cells.Add(cH2);

			TableCell cH3 = new TableCell();
			cH3.Text = "&nbsp;";
			trH.Cells.Add(cH3);

			TableRow trHS = new TableRow();
			t.Rows.Add(trHS);

			TableCell cHS = new TableCell();
			cHS.ColumnSpan = 3;
			cHS.HorizontalAlign = HorizontalAlign.Center;
			cHS.Controls.Add(this._lblHeader2);
			trHS.Cells.Add(cHS);

			TableCell cHS2 = new TableCell();
			cHS2.Text = "&nbsp;";
			trHS.Cells.Add(cHS2);

			//username/password
			TableRow truserpw = new TableRow();
			t.Rows.Add(truserpw);

			TableCell cUN = new TableCell();
			cUN.HorizontalAlign = HorizontalAlign.Right;
			cUN.Controls.Add(this._lblUserName);
			truserpw.Cells.Add(cUN);

			TableCell cUNTB = new TableCell();
			cUNTB.HorizontalAlign = HorizontalAlign.Left;
			cUNTB.Controls.Add(this._txtUserName);
			truserpw.Cells.Add(cUNTB);

			TableCell cUNRF = new TableCell();
			cUNRF.ColumnSpan = 2;
			cUNRF.HorizontalAlign = HorizontalAlign.Left;
			cUNRF.Controls.Add(this._valTxtUserName);
			truserpw.Cells.Add(cUNRF);

			TableRow trpwd = new TableRow();
			t.Rows.Add(trpwd);

			TableCell cpw = new TableCell();
			cpw.HorizontalAlign = HorizontalAlign.Right;
			cpw.Controls.Add(this._lblPassword);
			trpwd.Cells.Add(cpw);

			TableCell cpwtb = new TableCell();
			cpwtb.HorizontalAlign = HorizontalAlign.Left;
			cpwtb.Controls.Add(this._txtPassword);
			trpwd.Cells.Add(cpwtb);

			TableCell cpwrf = new TableCell();
			cpwrf.ColumnSpan = 2;
			cpwrf.HorizontalAlign = HorizontalAlign.Left;
			cpwrf.Controls.Add(this._valTxtPassword);
			trpwd.Cells.Add(cpwrf);

			//buttons
			TableRow btnRow = new TableRow();
			t.Rows.Add(btnRow);

			// An empty cell under the label column, so the buttons line up with the text boxes.
			TableCell cb1 = new TableCell();
			cb1.HorizontalAlign = HorizontalAlign.Right;
			btnRow.Cells.Add(cb1);

			TableCell cb2 = new TableCell();
			cb2.HorizontalAlign = HorizontalAlign.Left;
			cb2.Controls.Add(this._btnSubmit);
			cb2.Controls.Add(new LiteralControl("&nbsp;"));
			cb2.Controls.Add(this._btnCancel);
			btnRow.Cells.Add(cb2);

			TableCell cb3 = new TableCell();
			cb3.ColumnSpan = 2;
			cb3.HorizontalAlign = HorizontalAlign.Left;
			cb3.Text = "&nbsp;";
			btnRow.Cells.Add(cb3);

			//error row
			TableRow tre = new TableRow();
			t.Rows.Add(tre);

			TableCell ce1 = new TableCell();
			// The message row comes after the five rows covered by the logo, so it spans all five
			// columns.
			ce1.ColumnSpan = 5;
			ce1.HorizontalAlign = HorizontalAlign.Center;
			ce1.Controls.Add(this._lblServerMessage);
			tre.Cells.Add(ce1);
			
			TableRow trx = new TableRow();
			t.Rows.Add(trx);

			// A blank full-width row that adds space below the message.
			TableCell cx = new TableCell();
			cx.ColumnSpan = 5;
			cx.HorizontalAlign = HorizontalAlign.Center;
			cx.Text = "&nbsp;";
			trx.Cells.Add(cx);
			
			return t;
		}
		/// <summary>
		/// Returns a style block with one rule per DefaultStyles class name. CreateChildControls
		/// adds it as a literal, so the default CssClass values have matching rules on the page.
		/// </summary>
		private string GetDefaultCSS()
		{
			StringBuilder css = new StringBuilder();

			css.Append("\n<style type=\"text/css\">");
			css.Append("\n.DefaultContainerStyle ");
			css.Append("\n{");
			css.Append("\nborder-left: 1px solid tan;");
			css.Append("\nborder-right: 1px solid tan;");
			css.Append("\nborder-top: 1px solid tan;");
			css.Append("\nborder-bottom: 1px solid tan;");
			css.Append("\n}");

			css.Append("\n.DefaultHeader1Style ");
			css.Append("\n{");
			css.Append("\nfont-family: Verdana, Helvetica, Arial, Sans-serif;");
			css.Append("\n	font-size: 14px;");
			css.Append("\n	font-weight: bold");
			css.Append("\n}");

			css.Append("\n.DefaultHeader2Style ");
			css.Append("\n{");
			css.Append("\n	font-family: Verdana, Helvetica, Arial, Sans-serif;");
			css.Append("\n	font-size: 13px");
			css.Append("\n}");

			css.Append("\n.DefaultTextStyle ");
			css.Append("\n{");
			css.Append("\n	font-family: Verdana, Helvetica, Arial, Sans-serif;");
			css.Append("\n	font-size: 12px");
			css.Append("\n}");

			css.Append("\n.DefaultTextStyleBold");
			css.Append("\n{");
			css.Append("\n	font-family: Verdana, Helvetica, Arial, Sans-serif;");
			css.Append("\n	font-size: 12px;");
			css.Append("\n	font-weight: bold");
			css.Append("\n}");

			css.Append("\n.DefaultButtonStyle");
			css.Append("\n{");
			css.Append("\n	font-family: Verdana, Helvetica, Arial, Sans-serif;");
			css.Append("\n	font-size: 12px;");
			css.Append("\n}");

			css.Append("\n.DefaultPasswordResetProcedureStyle ");
			css.Append("\n{");
			css.Append("\n	font-family: Verdana, Helvetica, Arial, Sans-serif;");
			css.Append("\n	font-size: 12px;");
			css.Append("\n	color: #FF6633");
			css.Append("\n}");
			css.Append("\n</style>");
			

			return css.ToString();
		}
	}		
}
