<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.ShipToPopup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>收货地址信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="LabTitle" runat="server" /></h3>
        <div id="MessageBar" runat="server" visible="false"></div>
        <p>客户：<asp:TextBox ID="TxtCustomer" runat="server" /></p>
        <p>公司：<asp:TextBox ID="TxtCompany" runat="server" /></p>
        <p>收货方：<asp:TextBox ID="TxtName" runat="server" /></p>
        <p>地址：<asp:TextBox ID="TxtAddress" runat="server" Width="400" /></p>
        <p>联系人：<asp:TextBox ID="TxtAttentionTo" runat="server" /></p>
        <p>身份证：<asp:TextBox ID="TxtIDCard" runat="server" /></p>
        <p>电话：<asp:TextBox ID="TxtAttentionTo_Phone" runat="server" /></p>
        <p>经度：<asp:TextBox ID="TxtLongitude" runat="server" />
            纬度：<asp:TextBox ID="TxtLatitude" runat="server" />
            <asp:Button ID="BtnGetPoints" runat="server" Text="取坐标" OnClick="BtnGetPoints_Click" /></p>
        <p><asp:Button ID="BtnSave" runat="server" Text="保存" OnClick="BtnSave_Click" />
            <a href="ShipToManage.aspx">返回</a></p>
    </form>
</body>
</html>
