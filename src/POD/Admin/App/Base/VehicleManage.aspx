<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.VehicleManage" %>
<%@ Register Assembly="POD.Admin" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>车辆管理</title>
    <script type="text/javascript">
        function removeVehicle(id) {
            if (!confirm('确定删除该车辆吗？')) return false;
            document.getElementById('HidVehToID').value = id;
            document.getElementById('HidBtnRemove').click();
            return false;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate>
            <div id="MessageBar" runat="server" visible="false"></div>
            <p>仓库：<asp:DropDownList ID="DDLWarehouse" runat="server" />
                车牌号：<asp:TextBox ID="TxtVehicleID" runat="server" />
                <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="btnSear_Click" />
                <a href="VehicleToPopup.aspx?Mode=ADD">新增车辆</a></p>
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <asp:GridView ID="GVehicle" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVehicle_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="licensenum" HeaderText="车牌号" />
                    <asp:BoundField DataField="warehousename" HeaderText="所属仓库" />
                    <asp:TemplateField HeaderText="操作"><ItemTemplate>
                        <a href="VehicleToPopup.aspx?Mode=EDIT&amp;VID=<%# Eval("id") %>&amp;licensenum=<%# HttpUtility.UrlEncode(Eval("licensenum").ToString()) %>&amp;warehousename=<%# HttpUtility.UrlEncode(Eval("warehousename").ToString()) %>">编辑</a>
                        <a href="#" onclick="return removeVehicle(<%# Eval("id") %>);">删除</a>
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <webdiyer:AspNetPager ID="ANPager" runat="server" OnPageChanging="ANPager_PageChanging" />
        </ContentTemplate></asp:UpdatePanel>
        <asp:HiddenField ID="HidVehToID" runat="server" />
        <asp:Button ID="HidBtnRemove" runat="server" OnClick="HidBtnRemove_Click" style="display:none" />
    </form>
</body>
</html>
