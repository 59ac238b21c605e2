<%@ Page Language="C#" AutoEventWireup="false" Inherits="corpAdmin.index" %>
