<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Admin.ChangePasswordPopup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="MessageBar" runat="server" visible="false"></div>
        <p>原密码：<asp:TextBox ID="TxtOldPass" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RFVOldPass" runat="server" ControlToValidate="TxtOldPass" ErrorMessage="请输入原密码" /></p>
        <p>新密码：<asp:TextBox ID="TxtNewPass" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RFVNewPass" runat="server" ControlToValidate="TxtNewPass" ErrorMessage="请输入新密码" /></p>
        <p>确认新密码：<asp:TextBox ID="TxtConfirmNewpass" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RFVCompareNewPass" runat="server" ControlToValidate="TxtConfirmNewpass" ErrorMessage="请确认新密码" />
            <asp:CompareValidator ID="CVConfirmNewPass" runat="server" ControlToValidate="TxtConfirmNewpass" ControlToCompare="TxtNewPass" ErrorMessage="两次输入的新密码不一致" /></p>
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
