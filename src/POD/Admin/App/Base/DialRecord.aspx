<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.DialRecord" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>通话记录</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="MessageBar" runat="server" visible="false"></div>
        <asp:GridView ID="GVRecord" runat="server" AutoGenerateColumns="false">
            <Columns>
                <asp:BoundField DataField="ShipmentID" HeaderText="订单号" />
                <asp:BoundField DataField="CallNumber" HeaderText="号码" />
                <asp:BoundField DataField="CallTime" HeaderText="通话时间" />
                <asp:HyperLinkField DataNavigateUrlFields="SaveFileName" Text="录音" Target="_blank" HeaderText="录音" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
