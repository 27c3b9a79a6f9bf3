<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.VehicleToPopup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>车辆信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="LabTitle" runat="server" /></h3>
        <div id="MessageBar" runat="server" visible="false"></div>
        <p>车牌号：<asp:TextBox ID="TxtLinceNum" runat="server" /></p>
        <p>所属仓库：<asp:DropDownList ID="DDLWarehouse" runat="server" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <a href="VehicleManage.aspx">返回</a></p>
    </form>
</body>
</html>
