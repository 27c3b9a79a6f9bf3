<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Admin.ChangePassword" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>修改密码</h2>
        <p>用户名：<asp:TextBox ID="TxtUserName" runat="server" />
            <asp:RequiredFieldValidator ID="RFVUserName" runat="server" ControlToValidate="TxtUserName" ErrorMessage="请输入用户名" /></p>
        <p>原密码：<asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RFVPwd" runat="server" ControlToValidate="TxtPassword" ErrorMessage="请输入原密码" /></p>
        <p>新密码：<asp:TextBox ID="TxtNewPassword" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RFVNewPwd" runat="server" ControlToValidate="TxtNewPassword" ErrorMessage="请输入新密码" /></p>
        <p>确认新密码：<asp:TextBox ID="TxtConfirmNewPass" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RFVCompareNewPass" runat="server" ControlToValidate="TxtConfirmNewPass" ErrorMessage="请确认新密码" />
            <asp:CompareValidator ID="CVConfirmNewPass" runat="server" ControlToValidate="TxtConfirmNewPass" ControlToCompare="TxtNewPassword" ErrorMessage="两次输入的新密码不一致" /></p>
        <p><asp:Button ID="BtnConfirm" runat="server" Text="确定" OnClick="BtnConfirm_Click" /></p>
    </form>
</body>
</html>
