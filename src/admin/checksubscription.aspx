<%@ Page Title="Check Subscriptions" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="checksubscription.aspx.cs" Inherits="Cosmetics.admin.checksubscription" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Check Subscriptions</h2>
    <p>Starts subscriptions whose cooling period is over and ends those past their end date.</p>
    <asp:Button ID="Button1" runat="server" Text="Check Subscriptions" OnClick="btsave" />
</asp:Content>
