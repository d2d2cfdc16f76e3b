<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="otp.aspx.cs" Inherits="Cosmetics.SP.otp" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Service provider passcode</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>Enter your passcode</h3>
        <div>
            Passcode: <asp:TextBox ID="txtotp" runat="server" TextMode="Password" />
            <asp:HiddenField ID="hfuid" runat="server" />
            <asp:Button ID="Button1" runat="server" Text="Sign in" OnClick="btconotp" />
        </div>
        <div><a href="login.aspx">Use another mobile</a></div>
    </form>
</body>
</html>
