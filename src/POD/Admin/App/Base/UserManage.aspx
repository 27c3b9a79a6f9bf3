<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.UserManage" %>
<%@ Register Assembly="POD.Admin" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>用户管理</title>
    <script type="text/javascript">
        function removeUser(id) {
            if (!confirm('确定删除该用户吗？')) return false;
            document.getElementById('HidUserID').value = id;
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
            <p>账号：<asp:TextBox ID="TxtUserID" runat="server" />
                用户类型：<asp:DropDownList ID="DDLUserType" runat="server">
                    <asp:ListItem Value="" Text="" /><asp:ListItem Value="0" Text="内部用户" /><asp:ListItem Value="1" Text="POD用户" />
                </asp:DropDownList>
                所属仓库：<asp:DropDownList ID="DDLWarehouse" runat="server" />
                <asp:Button ID="BtnSearch" runat="server" Text="查询" OnClick="BtnSearch_Click" />
                <a href="UserPopup.aspx?Mode=ADD">新增用户</a></p>
        </ContentTemplate></asp:UpdatePanel>
        <asp:UpdateProgress ID="udProgress" runat="server"><ProgressTemplate>正在查询…</ProgressTemplate></asp:UpdateProgress>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
            <asp:GridView ID="GVUser" runat="server" AutoGenerateColumns="false" OnRowDataBound="GVUser_RowDataBound">
                <Columns>
                    <asp:BoundField DataField="UserID" HeaderText="账号" />
                    <asp:BoundField DataField="UserName" HeaderText="姓名" />
                    <asp:BoundField DataField="UserTypeDesc" HeaderText="用户类型" />
                    <asp:BoundField DataField="UserStatusDesc" HeaderText="状态" />
                    <asp:BoundField DataField="UserRole" HeaderText="角色" />
                    <asp:BoundField DataField="Warehouse" HeaderText="所属仓库" />
                    <asp:BoundField DataField="CreateUser" HeaderText="创建人" />
                    <asp:BoundField DataField="CreateTime" HeaderText="创建时间" />
                    <asp:TemplateField HeaderText="操作"><ItemTemplate>
                        <a href="UserPopup.aspx?Mode=EDIT&amp;ID=<%# Eval("ID") %>">编辑</a>
                        <a href="../Admin/ResetPassword.aspx?UserID=<%# Eval("ID") %>">重置密码</a>
                        <a href="UserWarehouse.aspx?ID=<%# Eval("ID") %>">仓库权限</a>
                        <a href="#" onclick="return removeUser(<%# Eval("ID") %>);">删除</a>
                    </ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="项目权限"><ItemTemplate>
                        <a href="UserProject.aspx?ID=<%# Eval("ID") %>">项目权限</a>
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <webdiyer:AspNetPager ID="ANPager" runat="server" OnPageChanging="ANPager_PageChanging" />
        </ContentTemplate></asp:UpdatePanel>
        <input type="hidden" id="HidUserID" runat="server" />
        <asp:Button ID="HidBtnRemove" runat="server" OnClick="HidBtnRemove_Click" style="display:none" />
    </form>
</body>
</html>
