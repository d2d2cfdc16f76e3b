<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="registration.aspx.cs" Inherits="Cosmetics.app.registration" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <title>Registration</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h2>Registration</h2>
        <p>First name <asp:TextBox ID="txtfname" runat="server" /></p>
        <p>Last name <asp:TextBox ID="txtlname" runat="server" /></p>
        <p>Gender
            <asp:DropDownList ID="drpgender" runat="server">
                <asp:ListItem Text="Male" Value="Male" />
                <asp:ListItem Text="Female" Value="Female" />
            </asp:DropDownList>
        </p>
        <p>Mobile <asp:TextBox ID="txtmob" runat="server" MaxLength="10" /></p>
        <p>Date of birth <asp:TextBox ID="txtdob" runat="server" placeholder="yyyy-mm-dd" /></p>
        <p>Age group
            <asp:DropDownList ID="drpagegroup" runat="server">
                <asp:ListItem Text="Select Age Group" Value="0" />
                <asp:ListItem Text="0-18" Value="0-18" />
                <asp:ListItem Text="19-35" Value="19-35" />
                <asp:ListItem Text="36-60" Value="36-60" />
                <asp:ListItem Text="Above 60" Value="Above 60" />
            </asp:DropDownList>
        </p>
        <p>Blood group
            <asp:DropDownList ID="drpbloodgroup" runat="server">
                <asp:ListItem Text="Select Blood Group" Value="0" />
                <asp:ListItem Text="A+" Value="A+" />
                <asp:ListItem Text="A-" Value="A-" />
                <asp:ListItem Text="B+" Value="B+" />
                <asp:ListItem Text="B-" Value="B-" />
                <asp:ListItem Text="AB+" Value="AB+" />
                <asp:ListItem Text="AB-" Value="AB-" />
                <asp:ListItem Text="O+" Value="O+" />
                <asp:ListItem Text="O-" Value="O-" />
            </asp:DropDownList>
        </p>
        <p>Mail <asp:TextBox ID="txtmail" runat="server" /></p>
        <p>Password <asp:TextBox ID="txtpass" runat="server" TextMode="Password" /></p>
        <p>Pincode <asp:TextBox ID="txtpin" runat="server" MaxLength="6" /></p>
        <div id="dibbal" runat="server">
            <asp:Button ID="Button1" runat="server" Text="Locate me" OnClick="btlocation" />
        </div>
        <p>Address <asp:TextBox ID="txtadd" runat="server" TextMode="MultiLine" /></p>
        <asp:Button ID="Button2" runat="server" Text="Register" OnClick="btsave" />
        <asp:HiddenField ID="hfbal" runat="server" />

        <div id="divmapmodal" runat="server" visible="false">
            <h3>Your location</h3>
            <div id="dvMap" runat="server">Finding your position...</div>
            <asp:Button ID="Button3" runat="server" Text="Use this location" OnClick="Button3_Click" />
            <script type="text/javascript">
                if (navigator.geolocation) {
                    navigator.geolocation.getCurrentPosition(function (p) {
                        document.getElementById('<%= hflang.ClientID %>').value = p.coords.latitude;
                        document.getElementById('<%= hflong.ClientID %>').value = p.coords.longitude;
                        document.getElementById('<%= dvMap.ClientID %>').innerHTML = p.coords.latitude + ', ' + p.coords.longitude;
                    }, function (err) {
                        document.getElementById('<%= dvMap.ClientID %>').innerHTML = 'Position not available: ' + err.message;
                    });
                }
            </script>
        </div>
        <asp:HiddenField ID="hflang" runat="server" />
        <asp:HiddenField ID="hflong" runat="server" />
    </form>
</body>
</html>
