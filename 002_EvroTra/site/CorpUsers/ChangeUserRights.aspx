<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.CorpUsers.corpChangeUserRights" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head>
<title>Change User Rights</title>
<script type="text/javascript">
function validuser() {
  if (document.forms[0].dlSelect.selectedIndex <= 0) { alert("Please select a user."); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Change User Rights</h2>
<asp:Label ID="lblUser" runat="server" Text="User" />
<asp:DropDownList ID="dlSelect" runat="server" AutoPostBack="True" />
<asp:Label ID="lblSelectuser" runat="server" /> <asp:Label ID="lblSelectedUser" runat="server" /><br />
<asp:Label ID="lblUserName" runat="server" Text="Name" /> <asp:TextBox ID="txtUser" runat="server" /><br />
<asp:Label ID="lblEmailId" runat="server" Text="E-Mail" /> <asp:TextBox ID="txtUserEmail" runat="server" /><br />
<asp:Label ID="lblUserType" runat="server" Text="User Type" /> <asp:Label ID="lblUsertyp" runat="server" /><br />
<asp:Label ID="lblUserRole" runat="server" Text="Roles" />
<asp:CheckBoxList ID="CheckBoxList1" runat="server">
  <asp:ListItem Value="1">Result Filing</asp:ListItem>
  <asp:ListItem Value="2">Corporate Announcement</asp:ListItem>
  <asp:ListItem Value="3">Company Fact Sheet</asp:ListItem>
  <asp:ListItem Value="4">Quarterly Compliance Report</asp:ListItem>
  <asp:ListItem Value="5">Shareholding Pattern</asp:ListItem>
  <asp:ListItem Value="6">SAST</asp:ListItem>
  <asp:ListItem Value="7">Insider Trading</asp:ListItem>
</asp:CheckBoxList>
<asp:Button ID="btnChangeRole" runat="server" Text="Change Roles" />
<asp:Button ID="btnCancel1" runat="server" Text="Cancel" /><br />
<asp:Label ID="lblMsg" runat="server" /> <asp:Label ID="lblDisp" runat="server" />
<uc:bottom runat="server" />
</form>
</body>
</html>
