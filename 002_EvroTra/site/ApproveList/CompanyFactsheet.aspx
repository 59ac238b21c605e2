<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.approveList.CompanyFactsheet" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head>
<title>Company Factsheet</title>
<script type="text/javascript">
function msgBoxApprove() { return confirm("Do you want to approve this filing?"); }
function msgBoxReject() { return confirm("Do you want to reject this filing?"); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Company Factsheet - <asp:Label ID="errLabel" runat="server" /></h2>
<%-- Template columns: the column name Sr.No holds a dot, which Mono's bound columns read as a property path. --%>
<asp:DataGrid ID="dgCompanyFactsheet" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:TemplateColumn HeaderText="Sr.No"><ItemTemplate><%# ((System.Data.DataRowView)Container.DataItem)["Sr.No"] %></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText=" "><ItemTemplate><%# ((System.Data.DataRowView)Container.DataItem)[" "] %></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="Details"><ItemTemplate><%# ((System.Data.DataRowView)Container.DataItem)["Details"] %></ItemTemplate></asp:TemplateColumn>
    <asp:TemplateColumn HeaderText="Other Information"><ItemTemplate><%# ((System.Data.DataRowView)Container.DataItem)["Other Information"] %></ItemTemplate></asp:TemplateColumn>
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
