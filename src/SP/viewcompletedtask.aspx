<%@ Page Title="Completed task" Language="C#" MasterPageFile="~/SP/sp.master" AutoEventWireup="true" CodeBehind="viewcompletedtask.aspx.cs" Inherits="Cosmetics.SP.viewcompletedtask" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Completed task</h3>
    <table>
        <tr><td>Status</td><td><asp:Label ID="lblstatus" runat="server" /></td></tr>
        <tr><td>Task</td><td><asp:Label ID="lbltaskna" runat="server" /></td></tr>
        <tr><td>Customer</td><td><asp:Label ID="lbluserna" runat="server" /></td></tr>
        <tr><td>Mobile</td><td><asp:Label ID="lblmob" runat="server" /></td></tr>
        <tr><td>Pincode</td><td><asp:Label ID="lblpin" runat="server" /></td></tr>
        <tr><td>Address</td><td><asp:Label ID="lbladd" runat="server" /></td></tr>
    </table>
    <div><a href="completedtask.aspx">Back</a></div>
</asp:Content>
