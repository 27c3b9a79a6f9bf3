<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.VTDRManager" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>行车记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <Triggers><asp:PostBackTrigger ControlID="BtnExport" /></Triggers>
            <ContentTemplate>
            <div id="MessageBar" runat="server" visible="false"></div>
            <p>手机号：<asp:TextBox ID="TxtUserID" runat="server" />
                车牌号：<asp:TextBox ID="TxtLicenseNumber" runat="server" />
                记录日期：<input type="text" id="TxtBeginDate" runat="server" placeholder="yyyy-MM-dd" />
                至 <input type="text" id="TxtEndDate" runat="server" placeholder="yyyy-MM-dd" />
                <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" />
                <asp:Button ID="BtnExport" runat="server" Text="导出" OnClick="BtnExport_Click" /></p>
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdateProgress ID="udProgress" runat="server"><ProgressTemplate>正在查询…</ProgressTemplate></asp:UpdateProgress>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <asp:GridView ID="GVRecords" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVRecords_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="UserID" HeaderText="手机号" />
                    <asp:BoundField DataField="LicenseNumber" HeaderText="车牌号" />
                    <asp:BoundField DataField="MileageStart" HeaderText="出车前里程数" />
                    <asp:BoundField DataField="MileageEnd" HeaderText="收车里程数" />
                    <asp:BoundField DataField="GasDate" HeaderText="加油日期" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                    <asp:BoundField DataField="GasCost" HeaderText="加油费用" />
                    <asp:BoundField DataField="GasLevel" HeaderText="加油升数" />
                    <asp:BoundField DataField="RoadCost" HeaderText="路桥费" />
                    <asp:BoundField DataField="StopCost" HeaderText="停车费" />
                    <asp:BoundField DataField="MaintainCost" HeaderText="保养费" />
                    <asp:BoundField DataField="RepairCost" HeaderText="维修费" />
                    <asp:BoundField DataField="OtherCost" HeaderText="其它费" />
                    <asp:BoundField DataField="RecordTime" HeaderText="记录时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                    <asp:BoundField DataField="warehouse" HeaderText="仓库" />
                </Columns>
            </asp:GridView>
        </ContentTemplate></asp:UpdatePanel>
    </form>
</body>
</html>
