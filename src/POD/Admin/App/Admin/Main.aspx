<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Admin.Main" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>首页</title>
</head>
<body>
    <form id="Form1" runat="server">
        <p>欢迎使用 POD 后台管理系统。请从左侧菜单选择功能。</p>
    </form>
</body>
</html>
