<%@ Page Title="Clinics" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="cliniclanding.aspx.cs" Inherits="Cosmetics.app.cliniclanding" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Clinics</h2>
    <p>Find a diagnostic clinic near you, see its tests and prices, and book a test on the clinic's WhatsApp.</p>
    <p><a href="ClinicList.aspx">See all clinics</a></p>
</asp:Content>
