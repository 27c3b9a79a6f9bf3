<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.QueryPostRecord" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>未更新签收记录</title>
    <script type="text/javascript">
        function postAjax(url, data) {
            var x = new XMLHttpRequest();
            x.open('POST', url, true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onload = function () {
                var r = JSON.parse(x.responseText);
                if (r.result != 'success') alert(r.info);
                document.getElementById('HidBtnRefresh').click();
            };
            x.send(data);
            return false;
        }
        function rejectRecord(id) {
            if (confirm('确定退回订单 ' + id + ' 的签收记录吗？')) {
                document.getElementById('HidShipmentID').value = id;
                document.getElementById('HidBtnReject').click();
            }
            return false;
        }
        function changeSignTime(id, t) {
            var n = prompt('新的签收时间（yyyy-MM-dd HH:mm）', t);
            return n ? postAjax('Ajax/UpdateSignTimeAjax.aspx', 'shipmentid=' + encodeURIComponent(id) + '&newsigntime=' + encodeURIComponent(n)) : false;
        }
        function updateToDM(id) {
            return confirm('确定把订单 ' + id + ' 的签收结果更新到DM吗？') ? postAjax('Ajax/UpdateToDMAjax.aspx', 'orderid=' + encodeURIComponent(id)) : false;
        }
    </script>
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
                <table id="Tab_Records" runat="server">
                    <tr><td>
                        <asp:GridView ID="GVPostRecord" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVPostRecord_RowDataBound">
                            <Columns>
                                <asp:BoundField DataField="ShipmentID" HeaderText="订单号" />
                                <asp:BoundField DataField="SourceOrder" HeaderText="源头单号" />
                                <asp:BoundField DataField="WarehouseName" HeaderText="仓库" />
                                <asp:BoundField DataField="ProjectName" HeaderText="项目" />
                                <asp:BoundField DataField="Loading_No" HeaderText="装载号" />
                                <asp:BoundField DataField="PODUser" HeaderText="POD账号" />
                                <asp:BoundField DataField="Driver_Name" HeaderText="司机" />
                                <asp:BoundField DataField="Shipment_Status" HeaderText="状态" />
                                <asp:BoundField DataField="Distance" HeaderText="距离(公里)" />
                                <asp:BoundField DataField="ShipToName" HeaderText="收货方" />
                                <asp:BoundField DataField="ShipToAddress" HeaderText="收货地址" />
                                <asp:BoundField DataField="AttentionTo" HeaderText="收货人" />
                                <asp:BoundField DataField="AttentionTo_Phone" HeaderText="电话" />
                                <asp:BoundField DataField="Record_by" HeaderText="签收人" />
                                <asp:BoundField DataField="Record_Time" HeaderText="签收时间" />
                                <asp:BoundField DataField="Sign_Time" HeaderText="签到时间" />
                                <asp:BoundField DataField="Arrive_Time" HeaderText="预到货时间" />
                                <asp:TemplateField HeaderText="POD图片">
                                    <ItemTemplate><asp:HiddenField ID="HidPODFile" runat="server" Value='<%# Eval("POD_File") %>' /><a href='ViewPic.aspx?FilePath=<%# HttpUtility.UrlEncode((string)Eval("POD_File")) %>&amp;Shipmentid=<%# HttpUtility.UrlEncode((string)Eval("ShipmentID")) %>' target="_blank">查看</a></ItemTemplate>
                                </asp:TemplateField>
                                <asp:BoundField DataField="Sign_By" HeaderText="签到人" />
                                <asp:TemplateField HeaderText="签到图片">
                                    <ItemTemplate><asp:HiddenField ID="HidSignFile" runat="server" Value='<%# Eval("Sign_File") %>' /><a href='ViewPic.aspx?FilePath=<%# HttpUtility.UrlEncode((string)Eval("Sign_File")) %>' target="_blank">查看</a></ItemTemplate>
                                </asp:TemplateField>
                                <asp:TemplateField HeaderText="操作">
                                    <ItemTemplate>
                                        <a href="#" onclick="return rejectRecord('<%# Eval("ShipmentID") %>')">退回</a>
                                        <a href="#" onclick="return changeSignTime('<%# Eval("ShipmentID") %>', '<%# Eval("Record_Time") %>')">改签收时间</a>
                                        <a href="#" onclick="return updateToDM('<%# Eval("ShipmentID") %>')">更新DM</a>
                                        <a href='DialRecord.aspx?shipmentid=<%# HttpUtility.UrlEncode((string)Eval("ShipmentID")) %>' target="_blank">通话记录</a>
                                    </ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </td></tr>
                </table>
                <asp:HiddenField ID="HidSelectIDStr" runat="server" />
                <asp:HiddenField ID="HidShipmentID" runat="server" />
                <asp:Button ID="HidBtnReject" runat="server" OnClick="HidBtnReject_Click" style="display:none" />
                <asp:Button ID="HidBtnRefresh" runat="server" OnClick="HidBtnRefresh_Click" style="display:none" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
