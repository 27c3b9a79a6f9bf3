<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Admin.MissSessionWarn" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>登录信息已丢失</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>由于您长时间没有操作，登录信息已丢失，请重新登录后操作！</p>
        <asp:Button ID="BtnToLogon" runat="server" Text="重新登录" OnClick="BtnToLogon_Click" />
    </form>
</body>
</html>
