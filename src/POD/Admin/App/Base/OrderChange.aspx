<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.OrderChange" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单变更</title>
    <script type="text/javascript">
        function saveOrder() {
            var x = new XMLHttpRequest();
            x.open('POST', 'Ajax/ChangeOrderAjax.aspx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.onreadystatechange = function () {
                if (x.readyState != 4) return;
                var r;
                try { r = JSON.parse(x.responseText); } catch (e) { r = { result: 'error', info: x.responseText }; }
                if (r.result != 'success') { alert(r.info); return; }
                alert('变更成功！');
                if (window.opener && window.opener.document.getElementById('HidBtnRefresh')) window.opener.document.getElementById('HidBtnRefresh').click();
                window.close();
            };
            x.send('shipmentid=' + encodeURIComponent(document.getElementById('LabShipmentID').innerHTML)
                + '&poduser=' + encodeURIComponent(document.getElementById('DDLPODAccount').value)
                + '&shiptophone=' + encodeURIComponent(document.getElementById('TxtShipToPhone').value));
            return false;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <div id="MessageBar" runat="server" visible="false"></div>
        <p>订单号：<asp:Label ID="LabShipmentID" runat="server" /></p>
        <p>原POD账号：<asp:Label ID="LabOldPodUser" runat="server" /></p>
        <p>新POD账号：<asp:DropDownList ID="DDLPODAccount" runat="server" /></p>
        <p>收货人电话：<asp:TextBox ID="TxtShipToPhone" runat="server" /></p>
        <p><input type="button" value="保存" onclick="return saveOrder();" /></p>
    </form>
</body>
</html>
