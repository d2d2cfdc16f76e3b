<%@ Page Title="Clinics" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="clinics.aspx.cs" Inherits="Cosmetics.app.clinics" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Clinics</h2>
    <p>Our partner clinics and laboratories offer diagnostic tests at offer prices for our customers.</p>
    <p><a href="ClinicList.aspx">Find a clinic by pincode</a></p>
</asp:Content>
