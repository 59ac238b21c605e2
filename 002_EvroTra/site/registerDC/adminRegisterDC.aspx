<%@ Page Language="C#" AutoEventWireup="false" Inherits="companyAdmin.registerDC.adminRegisterDC" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftDC" Src="../menu/leftControlDIGIADMIN.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head>
<title>Register Digital Certificate</title>
<script type="text/javascript">
function ValdateForm() {
  var f = document.forms[0].File1.value;
  if (f == "") { alert("Please select a certificate file."); return false; }
  if (f.toLowerCase().substr(f.length - 4) != ".cer") { alert("Please select a .cer certificate file."); return false; }
  return true;
}
</script>
</head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<uc:top runat="server" />
<uc:leftDC runat="server" />
<h2>Register your Digital Certificate</h2>
<asp:Label ID="Label2" runat="server" Text="Certificate file (.cer)" />
<input type="file" id="File1" runat="server" />
<asp:Button ID="btnSubmit" runat="server" Text="Submit" /><br />
<asp:Label ID="lblDisplay" runat="server" /> <asp:Label ID="lblDisplayMsg" runat="server" />
<uc:bottom runat="server" />
</form>
</body>
</html>
