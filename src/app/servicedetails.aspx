<%@ Page Title="Service details" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="servicedetails.aspx.cs" Inherits="Cosmetics.app.servicedetails" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lblservicename" runat="server" /></h2>
    <p>Price: <asp:Label ID="lblprice" runat="server" /></p>
    <p><asp:Label ID="lbldetails" runat="server" /></p>
    <asp:Button ID="btbook" runat="server" Text="Book" OnClick="btbook_Click" Visible="false" />
    <asp:Button ID="btsubs" runat="server" Text="Subscribe" OnClick="btsubs_Click" />
</asp:Content>
