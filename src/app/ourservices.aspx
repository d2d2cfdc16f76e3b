<%@ Page Title="Our services" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="ourservices.aspx.cs" Inherits="Cosmetics.app.ourservices" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Our services</h2>
    <asp:ListView ID="lvacservice" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Package</th><th>Amount</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("packagename") %></td>
                <td><%# Eval("amount") %></td>
                <td><a href='servicedetails.aspx?packageid=<%# Eval("packageid") %>'>Details</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No services for your pincode.</EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
