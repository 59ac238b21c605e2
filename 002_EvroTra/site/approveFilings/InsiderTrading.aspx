<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.approveFilings.InsiderTrading" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head>
<title>Insider Trading</title>
<script type="text/javascript">
function msgBoxApprove() { return confirm("Do you want to approve this filing?"); }
function msgBoxReject() { return confirm("Do you want to reject this filing?"); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Insider Trading - <asp:Label ID="lbl_formName" runat="server" /></h2>
<asp:Label ID="lbl_formHeadline" runat="server" /><br />
<asp:Label ID="lbl_formRegulations" runat="server" /><br />
<asp:Label ID="lbl_SEBIAct" runat="server" /><br />
<asp:DataGrid ID="dgIT" runat="server" />
Comments <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="cmdApprove" runat="server" Text="Approve" />
<asp:Button ID="cmdReject" runat="server" Text="Reject" /><br />
<asp:Label ID="lblmessage" runat="server" />
<uc:bottom runat="server" />
</form>
</body>
</html>
