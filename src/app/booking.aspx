<%@ Page Title="Booking" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="booking.aspx.cs" Inherits="Cosmetics.app.booking" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Book a service</h2>
    <p>Package
        <asp:DropDownList ID="drppackage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drppackage_SelectedIndexChanged" />
    </p>
    <p>Service
        <asp:DropDownList ID="drpservice" runat="server">
            <asp:ListItem Text="Select Service" Value="0" />
        </asp:DropDownList>
    </p>
    <p>Mobile <asp:TextBox ID="txtmob" runat="server" ReadOnly="true" /></p>
    <p>Mail <asp:TextBox ID="txtmail" runat="server" /></p>
    <p>Date <asp:TextBox ID="txtdate" runat="server" placeholder="yyyy-mm-dd" /></p>
    <p>Pincode <asp:TextBox ID="txtpin" runat="server" ReadOnly="true" /></p>
    <p>Address <asp:TextBox ID="txtadd" runat="server" TextMode="MultiLine" ReadOnly="true" /></p>
    <asp:Button ID="Button1" runat="server" Text="Send OTP" OnClick="Button1_Click" />
</asp:Content>
