<%@ Page Language="C#" AutoEventWireup="false" Inherits="corpAdmin.checkerModule.CorporateAnnouncement" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head><title>Corporate Announcement</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Corporate Announcement</h2>
<asp:Label ID="Label1" runat="server" Text="Company" /> <asp:Label ID="lblcompname" runat="server" /><br />
<asp:Label ID="Label2" runat="server" Text="Type of announcement" /> <asp:Label ID="lblannouncemettype" runat="server" /><br />
<asp:Label ID="Label3" runat="server" Text="Date of announcement" /> <asp:Label ID="lbldateofannouncement" runat="server" /><br />
<asp:Label ID="Label4" runat="server" Text="Type of meeting" /> <asp:Label ID="lblmeetingtype" runat="server" /><br />
<asp:Label ID="Label5" runat="server" Text="Date of meeting" /> <asp:Label ID="lbldateofmeeting" runat="server" /><br />
<asp:DataGrid ID="dgriddetailsdis" runat="server" />
Comments <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="cmdApprove" runat="server" Text="Approve" />
<asp:Button ID="cmdReject" runat="server" Text="Reject" /><br />
<asp:Label ID="lblmsg" runat="server" />
<uc:bottom runat="server" />
</form>
</body>
</html>
