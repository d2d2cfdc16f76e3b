<%@ Page Title="Bill" Language="C#" MasterPageFile="~/SP/sp.master" AutoEventWireup="true" CodeBehind="success.aspx.cs" Inherits="Cosmetics.SP.success" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Task delivered</h3>
    <div id="divmodal" runat="server">
        <h4>Bill</h4>
        Total amount: <asp:TextBox ID="txtamount" runat="server" />
        <asp:Button ID="Button2" runat="server" Text="Send bill" OnClick="Button2_Click" />
    </div>
    <div><a href="dashboard.aspx">Dashboard</a></div>
</asp:Content>
