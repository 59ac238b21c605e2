<%@ Application Inherits="companyAdmin.Global" %>
