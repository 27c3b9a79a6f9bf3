<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Admin.Index" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>POD 后台管理</title>
    <style type="text/css">
        #menu { float: left; width: 180px; }
        #content { margin-left: 190px; }
        #content iframe { width: 100%; height: 800px; border: 0; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <div>当前用户：<asp:Label ID="LabUID" runat="server" />（<asp:Label ID="LabShortName" runat="server" />）
            <a href="ChangePasswordPopup.aspx" target="main">修改密码</a>
            <asp:Button ID="BtnLogonOut" runat="server" Text="退出" OnClick="BtnLogonOut_Click" /></div>
        <div id="menu">
            <ul id="Menu_Query" runat="server">
                <li>订单与记录</li>
                <li id="List_OrderLoad" runat="server"><a href="../Base/OrderLoad.aspx" target="main">DM订单装载</a></li>
                <li><a href="../Base/OrderLoadLorviVex.aspx" target="main">LorviVex订单装载</a></li>
                <li id="List_OrderQuery" runat="server"><a href="../Base/QueryOrder.aspx" target="main">订单查询</a></li>
                <li id="List_UnUpdateRecordQuery" runat="server"><a href="../Base/QueryPostRecord.aspx" target="main">未更新签收记录</a></li>
                <li id="List_UpdatedRecordQuery" runat="server"><a href="../Base/QueryUpdatedPostRecord.aspx" target="main">已更新签收记录</a></li>
                <li id="List_VTDR" runat="server"><a href="../Base/VTDRManager.aspx" target="main">行车记录</a></li>
                <li id="Li1" runat="server"><a href="../Base/QueryShipLoad.aspx" target="main">装载单查询</a></li>
            </ul>
            <ul id="Menu_Basic" runat="server">
                <li>基础资料</li>
                <li id="List_UserManage" runat="server"><a href="../Base/UserManage.aspx" target="main">用户管理</a></li>
                <li id="List_MobileInfo" runat="server"><a href="../Base/VehicleManage.aspx" target="main">车辆管理</a></li>
                <li><a href="../Base/ShipToManage.aspx" target="main">送货地址</a></li>
                <li><a href="../Base/ShiptoInfoUpdate.aspx" target="main">送货地址导入</a></li>
                <li><a href="../Base/UploadVoice.aspx" target="main">上传录音</a></li>
            </ul>
        </div>
        <div id="content"><iframe name="main" src="Main.aspx"></iframe></div>
    </form>
</body>
</html>
