<%@ Page Language="C#" %>
<%@ Import Namespace="MINOTIA.GaltaRa.Utilities.LDAP" %>
<%@ Register TagPrefix="ldap" Namespace="MINOTIA.GaltaRa.Utilities.LDAP" Assembly="MINOTIA.GaltaRa.Utilities.LDAP" %>
<script runat="server">
// The LDAP library's example: LDAPLoginControl against the two slapd servers that
// scripts/start-ldap-example.sh starts. The handlers show what they receive.
// Default.aspx?nocancel=1 attaches no OnCancelButtonClick handler. The settings are made in code
// on the first request only; postbacks keep them through the control's view state.
void Page_Load(object sender, EventArgs e)
{
    if (!IsPostBack)
    {
        Login.ShowLogo = false;
        Login.LDAPServerPrimary = "127.0.0.1"; Login.LDAPServerPrimaryPort = 3891;
        Login.LDAPServerSecondary = "127.0.0.1"; Login.LDAPServerSecondaryPort = 3892;
    }
    Login.OnSuccess += Login_Success;
    Login.OnFailure += Login_Failure;
    if (Request.QueryString["nocancel"] == null)
        Login.OnCancelButtonClick += Login_Cancel;
}

void Login_Success(object sender, EventArgs e)
{
    LDAPResultSuccess result = (LDAPResultSuccess)sender;
    AuthenticatedUser user = result.LDAPAuthenticatedUser;
    lblResult.Text = "OnSuccess: " + sender.GetType().Name + ", " + result.SuccessStatusCode
        + ", LoginID=" + user.LoginID + ", CN=" + user.CN + ", FullName=" + user.FullName
        + ", Email=" + user.EmailAddress + ", Department=" + user.Department
        + ", PasswordExpirationTime=" + user.PasswordExpirationTime.ToString("yyyy-MM-dd")
        + ", LoginGraceRemaining=" + user.LoginGraceRemaining;
}

void Login_Failure(object sender, EventArgs e)
{
    LDAPResultFailure result = (LDAPResultFailure)sender;
    lblResult.Text = "OnFailure: " + sender.GetType().Name + ", " + result.FailureStatusCode + ", " + result.ErrorMessage;
}

void Login_Cancel(object sender, EventArgs e)
{
    lblResult.Text = "OnCancelButtonClick";
}
</script>
<html>
<head><title>LDAPLoginControl example</title></head>
<body>
<form id="Form1" runat="server">
<ldap:LDAPLoginControl ID="Login" runat="server" />
<p><asp:Label ID="lblResult" runat="server" /></p>
</form>
</body>
</html>
