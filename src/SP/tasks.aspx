<%@ Page Title="Tasks" Language="C#" MasterPageFile="~/SP/sp.master" AutoEventWireup="true" CodeBehind="tasks.aspx.cs" Inherits="Cosmetics.SP.tasks" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Tasks</h3>
    <asp:ListView ID="lvactask" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Book id</th><th>Customer</th><th>Package</th><th>Pincode</th><th>Booked for</th><th>Status</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("bookid") %></td>
                <td><%# Eval("username") %></td>
                <td><%# Eval("packagename") %></td>
                <td><%# Eval("pincode") %></td>
                <td><%# Eval("bookfor") %></td>
                <td><%# Eval("bookingstatus") %></td>
                <td><a href='taskdetails.aspx?bookid=<%# Eval("bookid") %>&amp;userid=<%# Eval("userid") %>&amp;packageid=<%# Eval("packageid") %>'>Open</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No tasks.</EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
