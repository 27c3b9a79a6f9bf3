<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.Test" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Test</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>Test</p>
    </form>
</body>
</html>
