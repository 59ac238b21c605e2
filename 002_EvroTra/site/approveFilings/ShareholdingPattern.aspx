<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.approveFilings.ShareholdingPattern" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<script runat="server">
// Each grid writes a row's cells from one template column: the page's column names hold trailing
// spaces, which Mono's bound columns cannot read.
string Header(DataGrid grid)
{
    System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
    foreach (System.Data.DataColumn c in ((System.Data.DataTable)grid.DataSource).Columns) names.Add(c.ColumnName);
    return string.Join("</td><td>", names.ToArray());
}
string Cells(object item)
{
    return string.Join("</td><td>", System.Array.ConvertAll(((System.Data.DataRowView)item).Row.ItemArray, System.Convert.ToString));
}
</script>
<html>
<head>
<title>Shareholding Pattern</title>
<script type="text/javascript">
function msgBoxApprove() { return confirm("Do you want to approve this filing?"); }
function msgBoxReject() { return confirm("Do you want to reject this filing?"); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Shareholding Pattern</h2>
<asp:Label ID="Label1" runat="server" Text="Company" /> <asp:Label ID="lblcompName" runat="server" /><br />
<asp:Label ID="Label2" runat="server" Text="Scrip code" /> <asp:Label ID="lblscripCode" runat="server" /><br />
<asp:Label ID="Label3" runat="server" Text="Quarter ended" /> <asp:Label ID="lblquarterEnded" runat="server" /><br />
<h3><asp:Label ID="lblheadlinecode" runat="server" /> <asp:Label ID="lblheadline" runat="server" /></h3>
<asp:DataGrid ID="dgShareholding" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:TemplateColumn>
      <HeaderTemplate><%# Header(dgShareholding) %></HeaderTemplate>
      <ItemTemplate><%# Cells(Container.DataItem) %></ItemTemplate>
    </asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<h3><asp:Label ID="lblheadlinecode1" runat="server" /> <asp:Label ID="lblheadline1" runat="server" /></h3>
<asp:DataGrid ID="dgShareholding1" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:TemplateColumn>
      <HeaderTemplate><%# Header(dgShareholding1) %></HeaderTemplate>
      <ItemTemplate><%# Cells(Container.DataItem) %></ItemTemplate>
    </asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<h3><asp:Label ID="lblheadlinecode2" runat="server" /> <asp:Label ID="lblheadline2" runat="server" /></h3>
<asp:DataGrid ID="dgshareholding2" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:TemplateColumn>
      <HeaderTemplate><%# Header(dgshareholding2) %></HeaderTemplate>
      <ItemTemplate><%# Cells(Container.DataItem) %></ItemTemplate>
    </asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<h3><asp:Label ID="lblheadlinecode3" runat="server" /> <asp:Label ID="lblheadline3" runat="server" /></h3>
<asp:DataGrid ID="dgshareholding3" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:TemplateColumn>
      <HeaderTemplate><%# Header(dgshareholding3) %></HeaderTemplate>
      <ItemTemplate><%# Cells(Container.DataItem) %></ItemTemplate>
    </asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<h3><asp:Label ID="lblheadlinecode4" runat="server" /> <asp:Label ID="lblheadline4" runat="server" /></h3>
<asp:DataGrid ID="dgshareholding4" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:TemplateColumn>
      <HeaderTemplate><%# Header(dgshareholding4) %></HeaderTemplate>
      <ItemTemplate><%# Cells(Container.DataItem) %></ItemTemplate>
    </asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<h3><asp:Label ID="lblheadlinecode5" runat="server" /> <asp:Label ID="lblheadline5" runat="server" /></h3>
<asp:DataGrid ID="dgshareholding5" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:TemplateColumn>
      <HeaderTemplate><%# Header(dgshareholding5) %></HeaderTemplate>
      <ItemTemplate><%# Cells(Container.DataItem) %></ItemTemplate>
    </asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
Comments <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="cmdApprove" runat="server" Text="Approve" />
<asp:Button ID="cmdReject" runat="server" Text="Reject" /><br />
<asp:Label ID="lblmsg" runat="server" />
<uc:bottom runat="server" />
</form>
</body>
</html>
