<%@ Page Title="Drugs" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="drugs.aspx.cs" Inherits="Cosmetics.app.drugs" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Drugs</h2>
    <p>Information about drugs will be available here soon.</p>
    <p><a href="dashboard.aspx">Back to dashboard</a></p>
</asp:Content>
