<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.CorpUsers.corpDeactiveUser" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head>
<title>Deactivate User</title>
<script type="text/javascript">
function validuser() {
  if (document.forms[0].dlSelectUser.selectedIndex <= 0) { alert("Please select user name."); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Deactivate User</h2>
<asp:Label ID="lblUser" runat="server" Text="User" />
<asp:DropDownList ID="dlSelectUser" runat="server" AutoPostBack="True" />
<asp:Label ID="lblSelectuser" runat="server" /> <asp:Label ID="lblSelectedUser" runat="server" /><br />
<asp:Label ID="lblUserName" runat="server" Text="Name" /> <asp:TextBox ID="txtUserName" runat="server" /><br />
<asp:Label ID="lblEmailId" runat="server" Text="E-Mail" /> <asp:TextBox ID="txtUserEmailId" runat="server" /><br />
<asp:Label ID="lblUserRole" runat="server" Text="Roles" />
<asp:ListBox ID="lstUserRole" runat="server" SelectionMode="Multiple" AutoPostBack="True" /><br />
<asp:Button ID="btnDeActiveUser" runat="server" Text="Deactivate User" />
<asp:Button ID="btnDeactiveRole" runat="server" Text="Deactivate Role" />
<asp:Button ID="btnCancel" runat="server" Text="Cancel" /><br />
<asp:Label ID="lbldisplayMsg" runat="server" />
<uc:bottom runat="server" />
</form>
</body>
</html>
