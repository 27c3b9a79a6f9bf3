<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Admin.Main1" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>首页</title>
</head>
<body>
    <p>欢迎使用 POD 后台管理系统。</p>
</body>
</html>
