<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.ShiptoInfoUpdate" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>送货地址导入</title>
    <script type="text/javascript">
        function postShipTo(type, done) {
            var x = new XMLHttpRequest();
            x.open('POST', 'Ajax/UpdateShipToAjax.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4) return;
                var r;
                try { r = JSON.parse(x.responseText); } catch (e) { r = { result: 'error', info: x.responseText }; }
                if (r.result == 'success') done(); else alert(r.info);
            };
            x.send('type=' + type + '&userid=' + encodeURIComponent(document.getElementById('HidUserID').value)
                + '&filename=' + encodeURIComponent(document.getElementById('HidFileName').value));
        }
        function importShipTo() {
            if (document.getElementById('HidIsUploadFile').value != '1') { alert('请先上传文件！'); return; }
            postShipTo('import', function () { document.getElementById('BtnBindImportInfo').click(); });
        }
        function updateShipTo() {
            postShipTo('update', function () { alert('更新成功'); location.href = 'ShipToManage.aspx'; });
        }
    </script>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <p>Excel文件（列：客户、公司、收货方、地址、联系人、身份证、电话、经度、纬度；首行为标题）：
            <asp:FileUpload ID="FUExcel" runat="server" />
            <asp:Button ID="BtnUpload" runat="server" Text="上传" OnClick="BtnUpload_Click" />
            <input type="button" value="导入" onclick="importShipTo()" />
            <input type="button" id="BtnUpdate" runat="server" value="更新到送货地址" onclick="updateShipTo()" /></p>
        <div id="MessageBar" runat="server" visible="false"></div>
        <asp:HiddenField ID="HidFileName" runat="server" />
        <asp:HiddenField ID="HidUserID" runat="server" />
        <asp:HiddenField ID="HidIsUploadFile" runat="server" />
        <asp:Button ID="BtnBindImportInfo" runat="server" style="display:none" OnClick="BtnBindImportInfo_Click" />
        <asp:GridView ID="GVImportInfo" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVImportInfo_RowDataBound">
            <Columns>
                <asp:BoundField DataField="customer" HeaderText="客户" />
                <asp:BoundField DataField="company" HeaderText="公司" />
                <asp:BoundField DataField="isvalid" HeaderText="是否有效" />
                <asp:BoundField DataField="name" HeaderText="收货方" />
                <asp:BoundField DataField="address" HeaderText="地址" />
                <asp:BoundField DataField="attentionto" HeaderText="联系人" />
                <asp:BoundField DataField="attentionto_id" HeaderText="身份证" />
                <asp:BoundField DataField="attentionto_phone" HeaderText="电话" />
                <asp:BoundField DataField="longitude" HeaderText="经度" />
                <asp:BoundField DataField="latitude" HeaderText="纬度" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
