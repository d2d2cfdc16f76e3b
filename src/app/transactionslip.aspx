<%@ Page Title="Transaction slip" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="transactionslip.aspx.cs" Inherits="Cosmetics.app.transactionslip" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Transaction slip</h2>
    <p>Package: <asp:Label ID="lblpackagename" runat="server" /></p>
    <p>Name: <asp:Label ID="lblusername" runat="server" /></p>
    <p>Mobile: <asp:Label ID="lblmob" runat="server" /></p>
    <p>Date: <asp:Label ID="lbltrandate" runat="server" /></p>
    <p>Amount: <asp:Label ID="lblamount" runat="server" /></p>
    <a href="yourtransaction.aspx">Back</a>
</asp:Content>
