<%@ Page Title="Suggestion" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="suggestion.aspx.cs" Inherits="Cosmetics.app.suggestion" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Suggestion</h2>
    <p><asp:TextBox ID="txtdesc" runat="server" TextMode="MultiLine" Rows="5" Columns="40" /></p>
    <asp:Button ID="Button1" runat="server" Text="Send" OnClick="Button1_Click" />
</asp:Content>
