<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Admin.ResetPassword" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>重置密码</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="MessageBar" runat="server" visible="false"></div>
        <p>新密码：<asp:TextBox ID="TxtNewPass" runat="server" />
            <asp:Button ID="BtnGeneratePWD" runat="server" Text="随机生成" OnClick="BtnGeneratePWD_Click" CausesValidation="false" /></p>
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
