<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.JqueryUploadDemo" %>
<%@ Register Assembly="POD.Admin" Namespace="Brettle.Web.NeatUpload" TagPrefix="Upload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>上传示例</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>单个文件：<Upload:InputFile ID="InputFile1" runat="server" />
            <asp:Button ID="BtnUP" runat="server" Text="上传" OnClick="BtnUP_Click" /></p>
        <p>多个文件：<Upload:MultiFile ID="MultiFile1" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>
