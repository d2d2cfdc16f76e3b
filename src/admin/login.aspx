<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="Cosmetics.admin.login" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Admin sign-in</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Back office sign-in</h2>
        <p>Mail <asp:TextBox ID="txtmail" runat="server" /></p>
        <p>Password <asp:TextBox ID="txtpass" runat="server" TextMode="Password" /></p>
        <asp:Button ID="Button1" runat="server" Text="Sign in" OnClick="btlogin" />
    </form>
</body>
</html>
