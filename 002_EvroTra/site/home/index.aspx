<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.home.index" %>
<%@ Register TagPrefix="uc" TagName="top" Src="../menu/top.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="../menu/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="bottom" Src="../menu/bottom.ascx" %>
<html>
<head><title>Corporate Filing - Home</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:top runat="server" />
<uc:left runat="server" />
<h2>Welcome to Corporate Filing</h2>
<uc:bottom runat="server" />
</form>
</body>
</html>
