<%@ Page Language="C#" AutoEventWireup="false" Inherits="corpAdmin.popupCompany" %>
<html>
<head>
<title>Company Search</title>
<script type="text/javascript">
function Validation() {
  if (document.forms[0].txtCompanyName.value == "") { alert("Please enter part of the company name"); return false; }
  return true;
}
function ChildWinClose() { window.close(); return false; }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label ID="Label1" runat="server" Text="Company Name" />
<asp:TextBox ID="txtCompanyName" runat="server" />
<asp:Button ID="btnSubmit" Text="Search" runat="server" />
<asp:Button ID="btnCancel" Text="Close" runat="server" /><br />
<asp:Label ID="lblMSG" runat="server" />
<asp:DataGrid ID="dgcompany" runat="server" AllowPaging="True" PageSize="5" />
</form>
</body>
</html>
