<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="login.aspx.cs" Inherits="Cosmetics.SP.login" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Service provider sign-in</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3>Service provider sign-in</h3>
        <div>
            Mobile: <asp:TextBox ID="txtmob" runat="server" MaxLength="10" />
            <asp:Button ID="Button1" runat="server" Text="Next" OnClick="Button1_Click" />
        </div>
    </form>
</body>
</html>
