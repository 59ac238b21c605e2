<%@ Control Language="C#" AutoEventWireup="false" Inherits="EvroTra.menu.DateControl" %>
<asp:TextBox ID="txtDate" runat="server" Columns="12" />
<asp:Calendar ID="calDate" runat="server" />
