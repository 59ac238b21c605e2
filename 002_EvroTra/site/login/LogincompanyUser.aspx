<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.LoginZalvitroUser.LoginZalvitroUser" %>
<html>
<head>
<title>Corporate Filing - Login</title>
<script type="text/javascript">
function Validation() {
  var f = document.forms[0];
  if (f.txtcompanycode.value == "") { alert("Please enter the Company Code"); return false; }
  if (f.txtUserName.value == "") { alert("Please enter the Login ID"); return false; }
  if (f.txtPassword.value == "") { alert("Please enter the Password"); return false; }
  return true;
}
function ResetLoginPass() {
  var f = document.forms[0];
  f.txtcompanycode.value = ""; f.txtUserName.value = ""; f.txtPassword.value = "";
  return false;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2>Corporate Filing - Login</h2>
<table>
<tr><td>Company Code (Scrip Code or NSE Symbol)</td><td><asp:TextBox ID="txtcompanycode" runat="server" /> <a href="../popupCompany.aspx" target="_blank">Search</a></td></tr>
<tr><td>Login ID</td><td><asp:TextBox ID="txtUserName" runat="server" /></td></tr>
<tr><td>Password</td><td><asp:TextBox ID="txtPassword" TextMode="Password" runat="server" /></td></tr>
<tr><td></td><td><asp:Button ID="cmdsubmit" Text="Submit" runat="server" /> <asp:Button ID="cmdReset" Text="Reset" runat="server" /></td></tr>
</table>
<asp:Label ID="lblmsg" runat="server" /> <asp:Label ID="lblmsg1" runat="server" />
</form>
</body>
</html>
