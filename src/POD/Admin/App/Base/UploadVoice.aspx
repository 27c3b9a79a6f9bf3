<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.App.Base.UploadVoice" %>
<%@ Register Assembly="POD.Admin" Namespace="Brettle.Web.NeatUpload" TagPrefix="Upload" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>上传录音</title>
</head>
<body>
    <form id="form1" runat="server">
        <div id="MessageBar" runat="server" visible="false"></div>
        <p>录音文件：<Upload:MultiFile ID="MFVoice" runat="server" /></p>
        <Upload:ProgressBar ID="ProgressBar" runat="server" />
        <p><asp:Button ID="BtnUpload" runat="server" Text="上传" OnClick="BtnUpload_Click" /></p>
    </form>
</body>
</html>
