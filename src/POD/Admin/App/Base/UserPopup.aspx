<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.UserPopup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>用户信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="LabTitle" runat="server" /></h3>
        <div id="MessageBar" runat="server" visible="false"></div>
        <table>
            <tr><td>账号：</td><td><asp:TextBox ID="TxtUserID" runat="server" /></td></tr>
            <tr id="tr_pwd" runat="server"><td>密码：</td><td><asp:TextBox ID="TxtPWD" runat="server" />
                <asp:Button ID="BtnGeneratePWD" runat="server" Text="随机生成" OnClick="BtnGeneratePWD_Click" /></td></tr>
            <tr id="tr_pwd_tip" runat="server"><td></td><td>可随机生成密码，请记下后告知用户</td></tr>
            <tr><td>姓名：</td><td><asp:TextBox ID="TxtUserName" runat="server" /></td></tr>
            <tr><td>状态：</td><td><asp:RadioButtonList ID="RBLStatus" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                <asp:ListItem Value="1" Text="激活" Selected="True" /><asp:ListItem Value="0" Text="禁用" /></asp:RadioButtonList></td></tr>
            <tr><td>用户类型：</td><td><asp:DropDownList ID="DDLUserType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLUserType_SelectedIndexChanged">
                <asp:ListItem Value="0" Text="内部用户" /><asp:ListItem Value="1" Text="POD用户" /></asp:DropDownList></td></tr>
            <tr><td>角色：</td><td id="TD_Admin" runat="server"><asp:DropDownList ID="DDLRole" runat="server">
                <asp:ListItem Value="OP" Text="操作员" /><asp:ListItem Value="CUS" Text="客户" /><asp:ListItem Value="Admin" Text="管理员" /></asp:DropDownList></td></tr>
            <tr><td>备注：</td><td><asp:TextBox ID="TxtRemark" runat="server" /></td></tr>
        </table>
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /> <a href="UserManage.aspx">返回</a></p>
    </form>
</body>
</html>
