<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.ApproveList.dummyFiling" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head><title>Financial Results</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Financial Results - <asp:Label ID="errLabel" runat="server" /></h2>
<%-- One template column writes every cell of a row: the first column is named " ", which Mono's
     bound columns cannot read. --%>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:TemplateColumn>
      <HeaderTemplate><%# string.Join("</td><td>", System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<System.Data.DataColumn>(((System.Data.DataTable)DataGrid1.DataSource).Columns), c => c.ColumnName))) %></HeaderTemplate>
      <ItemTemplate><%# string.Join("</td><td>", ((System.Data.DataRowView)Container.DataItem).Row.ItemArray) %></ItemTemplate>
    </asp:TemplateColumn>
  </Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" Text="Notes on results" /><br />
<asp:TextBox ID="notesRes" runat="server" TextMode="MultiLine" /><br />
<asp:Label ID="Label2" runat="server" Text="Notes on segments" /><br />
<asp:TextBox ID="notesSeg" runat="server" TextMode="MultiLine" /><br />
<asp:Label ID="Label9" runat="server" Text="Date of filing" /> <asp:Label ID="filingDate" runat="server" /><br />
<asp:Label ID="Label4" runat="server" Text="Filing for" /> <asp:Label ID="filingFor" runat="server" /><br />
<asp:Label ID="Label3" runat="server" Text="Place" /> <asp:Label ID="filingPlace" runat="server" /><br />
<asp:Label ID="Label6" runat="server" Text="Designation" /> <asp:Label ID="designation" runat="server" /><br />
Comments <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="cmdApprove" runat="server" Text="Approve" />
<asp:Button ID="cmdReject" runat="server" Text="Reject" /><br />
<asp:Label ID="lblmsg" runat="server" />
<uc:bottom runat="server" />
</form>
</body>
</html>
