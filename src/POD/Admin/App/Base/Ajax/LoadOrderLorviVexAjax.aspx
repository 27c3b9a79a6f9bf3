<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.Ajax.LoadOrderLorviVexAjax" %>
