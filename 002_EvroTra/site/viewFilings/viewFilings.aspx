<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.viewFilings.viewFilings" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<%@ Register TagPrefix="uc" TagName="DateControl" Src="../menu/DateControl.ascx" %>
<html>
<head><title>View Filings</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>View Filings</h2>
<asp:Label ID="lblDisplay1" runat="server" Text="From" /> <uc:DateControl ID="DateControl1" runat="server" />
<asp:Label ID="lblDisplay2" runat="server" Text="To" /> <uc:DateControl ID="DateControl2" runat="server" />
<asp:Button ID="viewFilingBtn" runat="server" Text="Submit" /><br />
<asp:Label ID="lblDisplay3" runat="server" Text="Verified by" />
<asp:DropDownList ID="viewFilingsCheckedDblist" runat="server" />
<asp:Button ID="viewFilingsCheckedBtn" runat="server" Text="Show verified filings" /><br />
<asp:Label ID="lblDisplay4" runat="server" />
<h3>Results</h3>
<asp:Label ID="Label1" runat="server" />
<asp:DataGrid ID="dgFilings" runat="server" AllowPaging="True" PageSize="5" />
<h3>Corporate Announcements</h3>
<asp:Label ID="Label2" runat="server" />
<asp:DataGrid ID="dgannouncement" runat="server" AllowPaging="True" PageSize="5" />
<h3>Company Factsheets</h3>
<asp:Label ID="Label3" runat="server" />
<asp:DataGrid ID="dgfactsheet" runat="server" AllowPaging="True" PageSize="5" />
<h3>Compliance Reports</h3>
<asp:Label ID="Label4" runat="server" />
<asp:DataGrid ID="dgcompliancereport" runat="server" AllowPaging="True" PageSize="5" />
<h3>Shareholding Patterns</h3>
<asp:Label ID="Label5" runat="server" />
<asp:DataGrid ID="dgshareholding" runat="server" AllowPaging="True" PageSize="5" />
<h3>SAST</h3>
<asp:Label ID="Label6" runat="server" />
<asp:DataGrid ID="dgsast" runat="server" AllowPaging="True" PageSize="5" />
<h3>Insider Trading</h3>
<asp:Label ID="Label7" runat="server" />
<asp:DataGrid ID="dginsidertrading" runat="server" AllowPaging="True" PageSize="5" />
<uc:bottom runat="server" />
</form>
</body>
</html>
