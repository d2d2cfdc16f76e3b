<%@ Page Title="Subscription OTP" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="subsotp.aspx.cs" Inherits="Cosmetics.app.subsotp" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Confirm subscription</h2>
    <p>The OTP was sent by WhatsApp to <asp:Label ID="lblmobshow" runat="server" /></p>
    <p>OTP <asp:TextBox ID="txtotp" runat="server" MaxLength="4" /></p>
    <asp:HiddenField ID="hfuid" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="Confirm" OnClick="btconotp" />
</asp:Content>
