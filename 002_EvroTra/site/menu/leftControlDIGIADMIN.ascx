<%@ Control Language="C#" AutoEventWireup="false" Inherits="companyAdmin.menu.DigiCertAdminLeft" %>
<div class="left">
<asp:Panel ID="AdminDigicert" runat="server">
<a href="../registerDC/adminRegisterDC.aspx">Register Certificate</a><br />
<a href="../help/helpDC.aspx">Help</a><br />
</asp:Panel>
</div>
