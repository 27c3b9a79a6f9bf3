<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.QueryOrder" %>
<%@ Register Assembly="POD.Admin" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单查询</title>
    <script type="text/javascript">
        var picked = null;
        function click_color(row) { if (picked) picked.style.backgroundColor = ''; picked = row; row.style.backgroundColor = '#eee'; }
        function remove_color(row) { if (row != picked) row.style.backgroundColor = ''; }
        function cancelLoad(id) {
            if (!confirm('确定取消订单 ' + id + ' 的装载吗？')) return;
            var x = new XMLHttpRequest();
            x.open('POST', 'Ajax/LoadOrderLorviVexAjax.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4) return;
                var r;
                try { r = JSON.parse(x.responseText); } catch (e) { r = { result: 'error', info: x.responseText }; }
                if (r.result == 'success') document.getElementById('HidBtnRefresh').click(); else alert(r.info);
            };
            x.send('optype=CancleLoad&orderid=' + encodeURIComponent(id));
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel2" runat="server">
            <Triggers><asp:PostBackTrigger ControlID="BtnExport" /></Triggers>
            <ContentTemplate>
            <div id="MessageBar" runat="server" visible="false"></div>
            <p>订单号：<asp:TextBox ID="TxtOrderNo" runat="server" />
                仓库：<asp:DropDownList ID="DDLWarehouse" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DDLWarehouse_SelectedIndexChanged" />
                项目：<asp:DropDownList ID="DDLProject" runat="server" />
                状态：<asp:DropDownList ID="DDLStatus" runat="server">
                    <asp:ListItem Value="">全部</asp:ListItem>
                    <asp:ListItem Value="0">未签收</asp:ListItem>
                    <asp:ListItem Value="1">已签收</asp:ListItem>
                    <asp:ListItem Value="2">已拒收</asp:ListItem>
                    <asp:ListItem Value="3">部分签收</asp:ListItem>
                    <asp:ListItem Value="4">已签到</asp:ListItem>
                </asp:DropDownList>
                <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
            <p>POD账号：<asp:DropDownList ID="DDLPodUser" runat="server" />
                装载日期：<input type="text" id="TxtBeginDate" runat="server" /> 至 <input type="text" id="TxtEndDate" runat="server" />
                <asp:Button ID="BtnExport" runat="server" Text="导出" OnClick="BtnExport_Click" /></p>
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdateProgress ID="udProgress" runat="server"><ProgressTemplate>正在查询，请稍候……</ProgressTemplate></asp:UpdateProgress>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <asp:GridView ID="GVOrderInfo" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVOrderInfo_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="ShipmentID" HeaderText="订单号" />
                    <asp:TemplateField HeaderText="操作"><ItemTemplate>
                        <a href='OrderChange.aspx?shipmentid=<%# Eval("ShipmentID") %>' target="_blank" rel="opener">变更</a>
                        <a href="javascript:void(0)" onclick="cancelLoad('<%# Eval("ShipmentID") %>')">取消装载</a>
                    </ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="SourceOrder" HeaderText="源头单号" />
                    <asp:BoundField DataField="WarehouseName" HeaderText="仓库" />
                    <asp:BoundField DataField="ProjectName" HeaderText="项目" />
                    <asp:BoundField DataField="PODUser" HeaderText="POD账号" />
                    <asp:BoundField DataField="Shipment_Status" HeaderText="状态" />
                    <asp:BoundField DataField="licensenum" HeaderText="装载车辆" />
                    <asp:BoundField DataField="ShipToName" HeaderText="收货方" />
                    <asp:BoundField DataField="AttentionTo" HeaderText="收货人" />
                    <asp:BoundField DataField="AttentionTo_Phone" HeaderText="收货人电话" />
                    <asp:BoundField DataField="Create_Time" HeaderText="装载时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                    <asp:BoundField DataField="Loading_Time" HeaderText="发车时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                    <asp:BoundField DataField="DelHour" HeaderText="订单时效" />
                    <asp:BoundField DataField="Arrive_Time" HeaderText="预到货时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                    <asp:BoundField DataField="Modify_Time" HeaderText="更新时间" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
                </Columns>
            </asp:GridView>
            <webdiyer:AspNetPager ID="ANPager" runat="server" OnPageChanging="ANPager_PageChanging" />
            <asp:Button ID="HidBtnRefresh" runat="server" Text="刷新" OnClick="HidBtnRefresh_Click" style="display:none" />
            <input type="hidden" id="HidGetShipmentidStr" runat="server" />
            <input type="hidden" id="HidGetStatus" runat="server" />
        </ContentTemplate></asp:UpdatePanel>
    </form>
</body>
</html>
