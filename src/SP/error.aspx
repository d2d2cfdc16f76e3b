<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="error.aspx.cs" Inherits="Cosmetics.SP.error" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Not registered</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>This mobile is not registered as an active service provider.</h3>
        <div><a href="login.aspx">Try again</a></div>
    </form>
</body>
</html>
