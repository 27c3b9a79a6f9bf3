<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.ViewPic" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>查看图片</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
        <div><img id="ImgSigPic" runat="server" alt="图片" /></div>
        <div><asp:FileUpload ID="FileUpload1" runat="server" Visible="false" />
            <asp:Button ID="button2" runat="server" Text="上传图片" OnClick="button2_Click" Visible="false" />
            <asp:Label ID="Label1" runat="server" Visible="false" /></div>
    </form>
</body>
</html>
