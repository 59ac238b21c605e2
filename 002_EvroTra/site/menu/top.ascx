<%@ Control Language="C#" AutoEventWireup="false" Inherits="EvroTra.menu.top" %>
<div class="top">
<b>Corporate Filing</b><asp:Label ID="lblTopMenuCompanyName" runat="server" />
| <asp:Label ID="lblAdmin" runat="server" /> | <a href="../WebForm1.aspx">Log out</a>
</div>
<hr />
