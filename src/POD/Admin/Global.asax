<%@ Application Inherits="POD.Admin.Global" Language="C#" %>
