<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Admin.Logon" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>POD 后台管理 - 登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>POD 后台管理</h2>
        <p>用户名：<asp:TextBox ID="TxtUserName" runat="server" />
            <asp:RequiredFieldValidator ID="RFVUserName" runat="server" ControlToValidate="TxtUserName" ErrorMessage="请输入用户名" /></p>
        <p>密　码：<asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RFVPwd" runat="server" ControlToValidate="TxtPassword" ErrorMessage="请输入密码" /></p>
        <p><asp:Button ID="BtnConfirm" runat="server" Text="登录" OnClick="BtnConfirm_Click" /></p>
        <p><asp:Label ID="LabMessage" runat="server" ForeColor="Red" /></p>
    </form>
</body>
</html>
