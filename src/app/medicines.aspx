<%@ Page Title="Medicines" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="medicines.aspx.cs" Inherits="Cosmetics.app.medicines" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Medicines</h2>
    <p>Ordering medicines from the app will be available here soon.</p>
    <p><a href="dashboard.aspx">Back to dashboard</a></p>
</asp:Content>
