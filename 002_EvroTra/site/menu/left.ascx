<%@ Control Language="C#" AutoEventWireup="false" Inherits="EvroTra.menu.left" %>
<div class="left">
<a href="../home/index.aspx">Home</a><br />
<asp:Panel ID="SuperUser" runat="server">
<a href="../CorpUsers/ChangeUserRights.aspx">Change User Rights</a><br />
<a href="../CorpUsers/corpDeactiveUser.aspx">Deactivate User</a><br />
<a href="../corpUnlockAccount/changeunlockaccount.aspx">Unlock Account</a><br />
<a href="../registerDC/registerDigiCert.aspx">Register Certificate</a><br />
<a href="../UpdateFinancialYear/AdminpageForUploadINs_UploadUniversalistingpage.aspx">Update Financial Year</a><br />
</asp:Panel>
<asp:Panel ID="MakerUser" runat="server">
<a href="../viewFilings/viewFilings.aspx">View Filings</a><br />
<a href="../registerDC/registerDigiCert.aspx">Register Certificate</a><br />
</asp:Panel>
<asp:Panel ID="CheckerUser" runat="server">
<a href="../ApproveList/ApproveList.aspx">Approve Filings</a><br />
<a href="../viewFilings/viewFilings.aspx">View Filings</a><br />
<a href="../registerDC/registerDigiCert.aspx">Register Certificate</a><br />
</asp:Panel>
<asp:Panel ID="User" runat="server" Visible="false" />
<a href="../help/help.aspx">Help</a><br />
</div>
