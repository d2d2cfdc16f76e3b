<%@ Page Title="Task details" Language="C#" MasterPageFile="~/SP/sp.master" AutoEventWireup="true" CodeBehind="taskdetails.aspx.cs" Inherits="Cosmetics.SP.taskdetails" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Task: <asp:Label ID="lblpackagena" runat="server" /></h3>
    <table>
        <tr><td>Customer</td><td><asp:Label ID="lbluname" runat="server" /></td></tr>
        <tr><td>Mobile</td><td><asp:Label ID="lblmob" runat="server" /></td></tr>
        <tr><td>Booked for</td><td><asp:Label ID="lblbookfor" runat="server" /></td></tr>
        <tr><td>Pincode</td><td><asp:Label ID="lblpin" runat="server" /></td></tr>
        <tr><td>Address</td><td><asp:Label ID="lbladd" runat="server" /></td></tr>
    </table>
    <p>Task description: <asp:Label ID="lbltaskdesc" runat="server" /></p>
    <div id="divstarttask" runat="server">
        <asp:Button ID="Button3" runat="server" Text="Start task" OnClick="Button3_Click" />
    </div>
    <div id="divcllordirection" runat="server" visible="false">
        Customer <asp:Label ID="lblusarname" runat="server" />:
        <a href="tel:<%= contact %>">Call <asp:Label ID="lblcontact" runat="server" /></a>
        <span id="btdirection" runat="server">
            | <a href="https://www.google.com/maps/dir/?api=1&amp;destination=<%= Server.UrlEncode((lat ?? "").Trim() + "," + (longg ?? "").Trim()) %>" target="_blank">Direction</a>
        </span>
    </div>
    <div id="divcomordel" runat="server" visible="false">
        <div id="btcomplete" runat="server">
            <asp:Button ID="Button4" runat="server" Text="Complete task" OnClick="Button4_Click" />
        </div>
        <div id="btdelivered" runat="server" visible="false">
            <asp:Button ID="Button5" runat="server" Text="Deliver" OnClick="Button5_Click" />
        </div>
    </div>
</asp:Content>
