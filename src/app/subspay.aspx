<%@ Page Title="Subscription payment" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="subspay.aspx.cs" Inherits="Cosmetics.app.subspay" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Subscription payment</h2>
    <p>Package: <asp:Label ID="lblpackagena" runat="server" /></p>
    <p>Amount: <asp:Label ID="lblamount" runat="server" /></p>
    <asp:Button ID="Button1" runat="server" Text="Cash on delivery" OnClick="Button1_Click" />
</asp:Content>
