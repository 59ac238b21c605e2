<%@ Page Language="C#" AutoEventWireup="false" Inherits="companyAdmin.UpdateFinancialYear.updateFinanceYear" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head><title>Update Financial Year</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2><asp:Label ID="Label1" runat="server" Text="Update Financial Year" /></h2>
<asp:Label ID="Label2" runat="server" Text="Previous year" /><br />
<asp:Label ID="Label3" runat="server" Text="From" /> <asp:TextBox ID="txtPfromDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtPfromDate" ValidationExpression="^\d{2}/\d{2}/\d{4}$" ErrorMessage="Enter the date as dd/mm/yyyy" />
<asp:Label ID="Label5" runat="server" Text="To" /> <asp:TextBox ID="txtPtoDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtPtoDate" ValidationExpression="^\d{2}/\d{2}/\d{4}$" ErrorMessage="Enter the date as dd/mm/yyyy" /><br />
<asp:Label ID="Label6" runat="server" Text="Current year" /><br />
<asp:Label ID="Label7" runat="server" Text="From" /> <asp:TextBox ID="txtCfromDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtCfromDate" ValidationExpression="^\d{2}/\d{2}/\d{4}$" ErrorMessage="Enter the date as dd/mm/yyyy" />
To <asp:TextBox ID="txtCtoDate" runat="server" />
<asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtCtoDate" ValidationExpression="^\d{2}/\d{2}/\d{4}$" ErrorMessage="Enter the date as dd/mm/yyyy" /><br />
<asp:Button ID="btnSubmit" runat="server" Text="Submit" />
<uc:bottom runat="server" />
</form>
</body>
</html>
