<%@ Page Title="Our users" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="ouruser.aspx.cs" Inherits="Cosmetics.app.ouruser" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Our users</h2>
    <p>Thank you for being one of our users. Book services, subscribe to packages and find clinics, all from this app.</p>
    <p><a href="dashboard.aspx">Back to dashboard</a></p>
</asp:Content>
