<%@ Page Language="C#" AutoEventWireup="false" Inherits="companyAdmin.help.helpDC" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="leftDC" Src="../menu/leftControlDIGIADMIN.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head><title>Help - Digital Certificate</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:leftDC runat="server" />
<h2>Help - Digital Certificate</h2>
<p>Before the first log in to the site the company admin registers a digital certificate: choose
the certificate file (.cer) and press Submit. A certificate that has expired, is not yet valid or
is already registered is refused with the reason.</p>
<uc:bottom runat="server" />
</form>
</body>
</html>
