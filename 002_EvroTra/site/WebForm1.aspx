<%@ Page Language="C#" AutoEventWireup="false" Inherits="EvroTra.WebForm1" %>
