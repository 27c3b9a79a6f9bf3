<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.ShipToManage" %>
<%@ Register Assembly="POD.Admin" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>送货地址</title>
</head>
<body>
    <form id="form1" runat="server">
        <p><a href="ShipToPopup.aspx?Mode=ADD">新增送货地址</a></p>
        <div id="MessageBar" runat="server" visible="false"></div>
        <asp:GridView ID="GVShipTo" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVShipTo_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate><a href='<%# "ShipToPopup.aspx?Mode=EDIT&Customer=" + HttpUtility.UrlEncode(Eval("customer").ToString()) + "&Company=" + HttpUtility.UrlEncode(Eval("company").ToString()) %>'>编辑</a></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="customer" HeaderText="客户" />
                <asp:BoundField DataField="company" HeaderText="公司" />
                <asp:BoundField DataField="name" HeaderText="收货方" />
                <asp:BoundField DataField="address" HeaderText="地址" />
                <asp:BoundField DataField="attentionto" HeaderText="联系人" />
                <asp:BoundField DataField="attentionto_id" HeaderText="身份证" />
                <asp:BoundField DataField="attentionto_phone" HeaderText="电话" />
                <asp:BoundField DataField="longitude" HeaderText="经度" />
                <asp:BoundField DataField="latitude" HeaderText="纬度" />
            </Columns>
        </asp:GridView>
        <webdiyer:AspNetPager ID="ANPager" runat="server" OnPageChanging="ANPager_PageChanging" />
        <input type="hidden" id="HidShipToID" runat="server" />
        <asp:Button ID="HidBtnRemove" runat="server" style="display:none" />
    </form>
</body>
</html>
