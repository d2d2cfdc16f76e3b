<%@ Page Title="Test detail" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="testdetail.aspx.cs" Inherits="Cosmetics.app.testdetail" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbltestname" runat="server" /></h2>
    <p>Price: <asp:Label ID="lblprice" runat="server" /></p>
    <p><asp:Label ID="lbltestsdescription" runat="server" /></p>
    <asp:HiddenField ID="hfclinicid" runat="server" />
    <asp:HiddenField ID="hfwhatsappnumber" runat="server" />
    <a id="lnkbook" href='https://wa.me/<%= hfwhatsappnumber.Value.Trim() %>?text=<%= Uri.EscapeDataString("I want to book the test " + lbltestname.Text.Trim()) %>'>Book</a>
</asp:Content>
