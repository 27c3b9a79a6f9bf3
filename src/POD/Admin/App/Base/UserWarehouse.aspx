<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.UserWarehouse" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>仓库权限</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="MessageBar" runat="server" visible="false"></div>
        <asp:CheckBoxList ID="CBLWarehouse" runat="server" RepeatDirection="Horizontal" />
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" /> <a href="UserManage.aspx">返回</a></p>
    </form>
</body>
</html>
