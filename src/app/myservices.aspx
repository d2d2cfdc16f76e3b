<%@ Page Title="My services" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="myservices.aspx.cs" Inherits="Cosmetics.app.myservices" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>My services</h2>
    <asp:ListView ID="lvacmyservice" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Booking</th><th>Package</th><th>Service</th><th>Booked for</th><th>Status</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("bookid") %></td>
                <td><%# Eval("packagename") %></td>
                <td><%# Eval("servicename") %></td>
                <td><%# Eval("bookfor") %></td>
                <td><%# Eval("bookingstatus") %></td>
                <td><a href='serviceslip.aspx?bookid=<%# Convert.ToString(Eval("bookid")).Trim() %>&mob=<%# Convert.ToString(Eval("mob")).Trim() %>'>Slip</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No pending services.</EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
