<%@ Page Title="Success" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="success.aspx.cs" Inherits="Cosmetics.app.success" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Thank you</h2>
    <p>Your subscription request has been received. You will be told who collects the payment.</p>
    <p><a href="dashboard.aspx">Back to dashboard</a></p>
</asp:Content>
