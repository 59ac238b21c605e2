<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.ApproveList.ApproveList" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head><title>Approve Filings</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Filings awaiting approval</h2>
<h3>Results</h3>
<asp:DataGrid ID="dGridApproveList" runat="server" AllowPaging="True" PageSize="5" AutoGenerateColumns="False">
  <Columns>
    <asp:HyperLinkColumn HeaderText="Filing" DataTextField="FILING_ID" DataNavigateUrlField="FILING_ID" DataNavigateUrlFormatString="dummyFiling.aspx?Filingid={0}" />
    <asp:BoundColumn HeaderText="Filed on" DataField="DATE_OF_FILING" />
    <asp:BoundColumn HeaderText="For" DataField="FILING_FOR" />
  </Columns>
</asp:DataGrid>
<h3>Company Factsheet</h3>
<asp:DataGrid ID="dgcompanyfactsheet" runat="server" AllowPaging="True" PageSize="5" AutoGenerateColumns="False">
  <Columns>
    <asp:HyperLinkColumn HeaderText="Filing" DataTextField="FILING_ID" DataNavigateUrlField="FILING_ID" DataNavigateUrlFormatString="CompanyFactsheet.aspx?Filingid={0}" />
    <asp:BoundColumn HeaderText="Filed on" DataField="FILING_DATE" />
  </Columns>
</asp:DataGrid>
<h3>Compliance Report</h3>
<asp:DataGrid ID="dgcompliancereport" runat="server" AllowPaging="True" PageSize="5" AutoGenerateColumns="False">
  <Columns>
    <asp:HyperLinkColumn HeaderText="Report" DataTextField="COMPLIANCE_ID" DataNavigateUrlField="COMPLIANCE_ID" DataNavigateUrlFormatString="../approveFilings/ComplianceReport.aspx?ComplianceID={0}" />
    <asp:BoundColumn HeaderText="Quarter" DataField="QUARTER_FILING_FOR" />
    <asp:BoundColumn HeaderText="Filed on" DataField="FILING_DATE" />
  </Columns>
</asp:DataGrid>
<h3>Corporate Announcements</h3>
<asp:DataGrid ID="dgcorpannouncement" runat="server" AllowPaging="True" PageSize="5" AutoGenerateColumns="False">
  <Columns>
    <asp:TemplateColumn HeaderText="Announcement">
      <ItemTemplate><a href='<%# "../checkerModule/CorporateAnnouncement.aspx?aid=" + Eval("Announcement_ID") + "&amp;cName=" + Server.UrlEncode(Eval("SCRIP_NAME").ToString()) + "&amp;cCode=" + Eval("SCRIP_ID") %>'><%# Eval("Announcement_ID") %></a></ItemTemplate>
    </asp:TemplateColumn>
    <asp:BoundColumn HeaderText="Type" DataField="Description" />
    <asp:BoundColumn HeaderText="Date" DataField="Date_Of_Announcements" />
  </Columns>
</asp:DataGrid>
<h3>Shareholding Pattern</h3>
<asp:DataGrid ID="dgshareholding" runat="server" AllowPaging="True" PageSize="5" AutoGenerateColumns="False">
  <Columns>
    <asp:HyperLinkColumn HeaderText="Filing" DataTextField="FILLING_ID" DataNavigateUrlField="FILLING_ID" DataNavigateUrlFormatString="../approveFilings/ShareholdingPattern.aspx?Filling_id={0}" />
    <asp:BoundColumn HeaderText="Quarter ended" DataField="Quarter_Ended" />
    <asp:BoundColumn HeaderText="Filed on" DataField="FILING_DATE" />
  </Columns>
</asp:DataGrid>
<h3>SAST</h3>
<asp:DataGrid ID="dgsast" runat="server" AllowPaging="True" PageSize="5" AutoGenerateColumns="False">
  <Columns>
    <asp:BoundColumn HeaderText="Filing" DataField="FILING_ID" />
    <asp:BoundColumn HeaderText="Acquirer" DataField="ACQUIRER_NAME" />
    <asp:BoundColumn HeaderText="Filed on" DataField="FILING_DATE" />
  </Columns>
</asp:DataGrid>
<h3>Insider Trading</h3>
<asp:DataGrid ID="dginsidertrading" runat="server" AllowPaging="True" PageSize="5" AutoGenerateColumns="False">
  <Columns>
    <asp:HyperLinkColumn HeaderText="Filing" DataTextField="FILING_ID" DataNavigateUrlField="FILING_ID" DataNavigateUrlFormatString="../approveFilings/InsiderTrading.aspx?FILING_ID={0}" />
    <asp:BoundColumn HeaderText="Uploaded on" DataField="Uploaded_Date" />
  </Columns>
</asp:DataGrid>
<uc:bottom runat="server" />
</form>
</body>
</html>
