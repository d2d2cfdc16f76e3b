<%@ Page Title="Success" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="success2.aspx.cs" Inherits="Cosmetics.app.success2" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Thank you</h2>
    <p>Your booking is done. A confirmation was sent to you by WhatsApp.</p>
    <p><a href="dashboard.aspx">Back to dashboard</a></p>
</asp:Content>
