<%@ Page Title="Service slip" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="serviceslip.aspx.cs" Inherits="Cosmetics.app.serviceslip" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Service slip</h2>
    <p>Status: <asp:Label ID="lblstatus" runat="server" /></p>
    <p>Package: <asp:Label ID="lblpackagename" runat="server" /></p>
    <p>Name: <asp:Label ID="lblusername" runat="server" /></p>
    <p>Mobile: <asp:Label ID="lblmob" runat="server" /></p>
    <p>Booked on: <asp:Label ID="lblbookdate" runat="server" /></p>
    <p>Booked for: <asp:Label ID="lblbookfor" runat="server" /></p>
    <p>Address: <asp:Label ID="lbladd" runat="server" /></p>
    <p>Pincode: <asp:Label ID="lblpin" runat="server" /></p>
    <a href="myservices.aspx">Back</a>
</asp:Content>
