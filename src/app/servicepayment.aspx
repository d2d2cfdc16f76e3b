<%@ Page Title="Payment" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="servicepayment.aspx.cs" Inherits="Cosmetics.app.servicepayment" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Payment</h2>
    <p>Package: <asp:Label ID="lblservicena" runat="server" /></p>
    <p>Booked for: <asp:Label ID="lblbookfor" runat="server" /></p>
    <asp:Button ID="Button2" runat="server" Text="Cash on delivery" OnClick="Button2_Click" />
</asp:Content>
