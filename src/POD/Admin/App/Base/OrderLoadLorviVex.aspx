<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.OrderLoadLorviVex" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>LorviVex订单装载</title>
    <script type="text/javascript">
        function pickOrders() {
            var ids = '', boxes = document.getElementsByName('ChkOrder');
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids += boxes[i].value + ',';
            document.getElementById('HidSelectIDStr').value = ids;
        }
        function loadOrders() {
            var ids = document.getElementById('HidSelectIDStr').value, user = document.getElementById('DDLPodUser').value,
                vehicle = document.getElementById('DDLVehicle').value;
            if (ids == '') { alert('请选择订单！'); return false; }
            if (user == '') { alert('请选择POD账号！'); return false; }
            if (vehicle == '') { alert('请选择车辆！'); return false; }
            var x = new XMLHttpRequest();
            x.open('POST', 'Ajax/LoadOrderLorviVexAjax.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4) return;
                var r;
                try { r = JSON.parse(x.responseText); } catch (e) { r = { result: 'error', info: x.responseText }; }
                if (r.result == 'success') document.getElementById('HidBtnRefresh').click(); else alert(r.info);
            };
            x.send('orderid=' + encodeURIComponent(ids) + '&userid=' + encodeURIComponent(user)
                + '&uuid=' + encodeURIComponent(document.getElementById('HidUUID').value) + '&linceid=' + encodeURIComponent(vehicle));
            return false;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel3" runat="server"><ContentTemplate>
            <div id="MessageBar" runat="server" visible="false"></div>
            <p>仓库：<asp:DropDownList ID="DDLWarehouse" runat="server" />
                项目：<asp:DropDownList ID="DDLProject" runat="server" />
                订单号：<asp:TextBox ID="TxtOrderNo" runat="server" />
                收货人：<asp:TextBox ID="TxtShipToAttentionto" runat="server" />
                收货地址：<asp:TextBox ID="TxtShipToAddress" runat="server" />
                承运商：<asp:TextBox ID="TxtCarrier" runat="server" /></p>
            <p>创建日期：<input type="text" id="TxtBeginDate" runat="server" /> 至 <input type="text" id="TxtEndDate" runat="server" /></p>
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" />
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdateProgress ID="udProgress" runat="server"><ProgressTemplate>正在处理，请稍候……</ProgressTemplate></asp:UpdateProgress>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <table id="Tab_Orders" runat="server">
                <tr><td>POD账号：<asp:DropDownList ID="DDLPodUser" runat="server" />
                    车辆：<asp:DropDownList ID="DDLVehicle" runat="server" />
                    <input type="button" value="装载" onclick="return loadOrders();" /></td></tr>
                <tr><td>
                    <asp:GridView ID="GVOrders" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVOrders_RowDataBound">
                        <Columns>
                            <asp:TemplateField HeaderText="选择"><ItemTemplate>
                                <input type="checkbox" name="ChkOrder" value='<%# Eval("shipmentid") %>' onclick="pickOrders()" />
                            </ItemTemplate></asp:TemplateField>
                            <asp:BoundField DataField="shipmentid" HeaderText="订单号" />
                            <asp:BoundField DataField="sourceorder" HeaderText="源头单号" />
                            <asp:BoundField DataField="carrier" HeaderText="承运商" />
                            <asp:BoundField DataField="warehouse" HeaderText="仓库" />
                            <asp:BoundField DataField="project" HeaderText="项目" />
                            <asp:BoundField DataField="shiptoname" HeaderText="收货方" />
                            <asp:BoundField DataField="shiptoaddress1" HeaderText="收货地址" />
                            <asp:BoundField DataField="shiptoattentionto" HeaderText="收货人" />
                            <asp:BoundField DataField="shiptophonenum" HeaderText="收货人电话" />
                            <asp:BoundField DataField="loadingtime" HeaderText="发车时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                            <asp:BoundField DataField="delhour" HeaderText="订单时效" />
                            <asp:BoundField DataField="arrivetime" HeaderText="预到货时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                            <asp:BoundField DataField="createtime" HeaderText="创建时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                        </Columns>
                    </asp:GridView>
                </td></tr>
            </table>
            <input type="hidden" id="HidSelectIDStr" runat="server" />
            <input type="hidden" id="HidCurrentUser" runat="server" />
            <input type="hidden" id="HidUUID" runat="server" />
            <asp:Button ID="HidBtnRefresh" runat="server" Text="刷新" OnClick="HidBtnRefresh_Click" style="display:none" />
        </ContentTemplate></asp:UpdatePanel>
    </form>
</body>
</html>
