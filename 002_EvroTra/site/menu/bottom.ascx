<%@ Control Language="C#" AutoEventWireup="false" Inherits="EvroTra.menu.bottom" %>
<hr />
<div class="bottom">Corporate Filing</div>
