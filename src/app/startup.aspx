<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="startup.aspx.cs" Inherits="Cosmetics.app.startup" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Sign in</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2>Sign in</h2>
        <p>Mobile <asp:TextBox ID="txtmob" runat="server" MaxLength="10" /></p>
        <asp:Button ID="Button1" runat="server" Text="Continue" OnClick="Button1_Click" />
    </form>
</body>
</html>
