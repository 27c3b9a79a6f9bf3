<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.QueryShipLoad" %>
<%@ Register Assembly="POD.Admin" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>装载单查询</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <div id="MessageBar" runat="server" visible="false"></div>
            <p>装载单号：<asp:TextBox ID="TxtLoadNo" runat="server" />
                司机：<asp:TextBox ID="TxtDriverNo" runat="server" />
                状态：<asp:DropDownList ID="DDLStatus" runat="server">
                    <asp:ListItem Value="" Text="" /><asp:ListItem Value="0" Text="未签收" /><asp:ListItem Value="1" Text="已签收" /><asp:ListItem Value="2" Text="已拒收" />
                </asp:DropDownList>
                装载日期：<input type="text" id="TxtBeginDate" runat="server" placeholder="yyyy-MM-dd" />
                至 <input type="text" id="TxtEndDate" runat="server" placeholder="yyyy-MM-dd" />
                <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" /></p>
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <asp:GridView ID="GVLoadInfo" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVLoadInfo_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="loadno" HeaderText="装载单号" />
                    <asp:BoundField DataField="driverno" HeaderText="司机账号" />
                    <asp:BoundField DataField="drivername" HeaderText="司机" />
                    <asp:BoundField DataField="licensenum" HeaderText="车牌号" />
                    <asp:BoundField DataField="warehouse" HeaderText="仓库" />
                    <asp:BoundField DataField="loadtime" HeaderText="装载时间" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                    <asp:BoundField DataField="status" HeaderText="状态" />
                </Columns>
            </asp:GridView>
            <webdiyer:AspNetPager ID="ANPager" runat="server" OnPageChanging="ANPager_PageChanging" />
        </ContentTemplate></asp:UpdatePanel>
    </form>
</body>
</html>
