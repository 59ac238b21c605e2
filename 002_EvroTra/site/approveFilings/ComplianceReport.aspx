<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.approveFilings.ComplianceReport" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head>
<title>Compliance Report</title>
<script type="text/javascript">
function msgBoxApprove() { return confirm("Do you want to approve this filing?"); }
function msgBoxReject() { return confirm("Do you want to reject this filing?"); }
</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Quarterly Compliance Report - <asp:Label ID="errLabel" runat="server" /></h2>
<asp:DataGrid ID="dgComplianceReport" runat="server" />
Comments <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="cmdApprove" runat="server" Text="Approve" />
<asp:Button ID="cmdReject" runat="server" Text="Reject" /><br />
<asp:Label ID="lblmsg" runat="server" />
<uc:bottom runat="server" />
</form>
</body>
</html>
