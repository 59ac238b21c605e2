<%@ Page Language="C#" AutoEventWireup="false" Inherits="corpAdmin.help.help" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head><title>Corporate Filing - Help</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Help</h2>
<p>Makers file company results, factsheets, compliance reports, shareholding patterns and
announcements; checkers approve or reject them from Approve Filings; View Filings lists what was
filed between two dates or verified by a checker. The company admin manages user rights,
deactivates users and unlocks accounts.</p>
<uc:bottom runat="server" />
</form>
</body>
</html>
