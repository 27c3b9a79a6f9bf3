<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.QueryUpdatedPostRecord" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>已更新签收记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <ContentTemplate>
                <div id="MessageBar" runat="server" visible="false"></div>
                <p>订单号：<asp:TextBox ID="TxtOrderNo" runat="server" />
                    仓库：<asp:DropDownList ID="DDLWarehouse" runat="server" />
                    项目：<asp:DropDownList ID="DDLProject" runat="server" />
                    POD账号：<asp:DropDownList ID="DDLPodUser" runat="server" /></p>
                <p>装载号：<asp:TextBox ID="TxtLoadNo" runat="server" />
                    状态：<asp:DropDownList ID="DDLStatus" runat="server">
                        <asp:ListItem Value="">全部</asp:ListItem>
                        <asp:ListItem Value="1">已签收</asp:ListItem>
                        <asp:ListItem Value="2">已拒收</asp:ListItem>
                        <asp:ListItem Value="3">部分签收</asp:ListItem>
                        <asp:ListItem Value="4">已签到</asp:ListItem>
                    </asp:DropDownList>
                    签收日期：<input type="text" id="TxtBeginDate" runat="server" /> 至 <input type="text" id="TxtEndDate" runat="server" />
                    <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" />
                    <asp:Button ID="BtnExport" runat="server" Text="导出" OnClick="BtnExport_Click" /></p>
            </ContentTemplate>
            <Triggers><asp:PostBackTrigger ControlID="BtnExport" /></Triggers>
        </asp:UpdatePanel>
        <asp:UpdateProgress ID="udProgress" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
            <ProgressTemplate>正在处理，请稍候……</ProgressTemplate>
        </asp:UpdateProgress>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:GridView ID="GVPostRecord" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVPostRecord_RowDataBound">
                    <Columns>
                        <asp:BoundField DataField="ShipmentID" HeaderText="订单号" />
                        <asp:BoundField DataField="SourceOrder" HeaderText="源头单号" />
                        <asp:BoundField DataField="WarehouseName" HeaderText="仓库" />
                        <asp:BoundField DataField="ProjectName" HeaderText="项目" />
                        <asp:BoundField DataField="Shipment_Status" HeaderText="状态" />
                        <asp:BoundField DataField="UpdateToDM" HeaderText="更新DM类型" />
                        <asp:BoundField DataField="UpdateDMTime" HeaderText="更新DM时间" />
                        <asp:BoundField DataField="Loading_No" HeaderText="装载号" />
                        <asp:BoundField DataField="PODUser" HeaderText="POD账号" />
                        <asp:BoundField DataField="ShipToName" HeaderText="收货方" />
                        <asp:BoundField DataField="AttentionTo" HeaderText="收货人" />
                        <asp:BoundField DataField="Loading_Time" HeaderText="发车时间" />
                        <asp:BoundField DataField="Delhour" HeaderText="时效" />
                        <asp:BoundField DataField="Arrive_Time" HeaderText="预到货时间" />
                        <asp:BoundField DataField="Record_by" HeaderText="签收人" />
                        <asp:BoundField DataField="Record_Time" HeaderText="签收时间" />
                        <asp:TemplateField HeaderText="POD图片">
                            <ItemTemplate><asp:HiddenField ID="HidPODFile" runat="server" Value='<%# Eval("POD_File") %>' /><a href='ViewPic.aspx?FilePath=<%# HttpUtility.UrlEncode((string)Eval("POD_File")) %>' target="_blank">查看</a></ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="通话记录">
                            <ItemTemplate><a href='DialRecord.aspx?shipmentid=<%# HttpUtility.UrlEncode((string)Eval("ShipmentID")) %>' target="_blank">查看</a></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
