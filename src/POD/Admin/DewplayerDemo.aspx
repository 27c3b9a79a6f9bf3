<%@ Page Language="C#" AutoEventWireup="true" Inherits="POD.Admin.DewplayerDemo" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>DewplayerDemo</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>DewplayerDemo</p>
    </form>
</body>
</html>
