<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.corpUnlockAccount.UnlockUserAccount" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head>
<title>Unlock User Account</title>
<script type="text/javascript">
function check() {
  if (document.forms[0].dbluserid.selectedIndex < 0) { alert("There is no locked user."); return false; }
  return true;
}
function checkNum() {
  if (document.forms[0].UsernameTbox.value == "") { alert("Please submit a user first."); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Unlock User Account</h2>
<asp:Label ID="Label1" runat="server" Text="Locked users" />
<asp:DropDownList ID="dbluserid" runat="server" />
<asp:Button ID="submitid" runat="server" Text="Submit" /><br />
<asp:Label ID="Label2" runat="server" /> <asp:Label ID="lblMaker" runat="server" /><br />
<asp:Label ID="Label3" runat="server" Text="Name" /> <asp:TextBox ID="UsernameTbox" runat="server" /><br />
<asp:Label ID="Label4" runat="server" Text="E-Mail" /> <asp:TextBox ID="EmailIdTBox" runat="server" /><br />
<asp:Button ID="UnlockAccountBtn" runat="server" Text="Unlock" />
<asp:Button ID="CancelBtn" runat="server" Text="Cancel" /><br />
<asp:Label ID="lblDisplay" runat="server" /> <asp:Label ID="LblMail" runat="server" />
<uc:bottom runat="server" />
</form>
</body>
</html>
