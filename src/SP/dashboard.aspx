<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/SP/sp.master" AutoEventWireup="true" CodeBehind="dashboard.aspx.cs" Inherits="Cosmetics.SP.dashboard" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h3>Dashboard</h3>
    <div>
        Delivered: <asp:Label ID="lbltotdelivered" runat="server" />
        | Running: <asp:Label ID="lblrunning" runat="server" />
    </div>
    <div id="divpassmodal" runat="server">
        <h4>Change passcode</h4>
        New passcode: <asp:TextBox ID="txtpasscode" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Save" OnClick="Button1_Click" />
        <a href="dashboard.aspx">Cancel</a>
    </div>
    <h4>New tasks</h4>
    <asp:ListView ID="lvactask" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Book id</th><th>Customer</th><th>Package</th><th>Pincode</th><th>Booked for</th><th></th></tr>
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
                <td><a href='taskdetails.aspx?bookid=<%# Eval("bookid") %>&amp;userid=<%# Eval("userid") %>&amp;packageid=<%# Eval("packageid") %>'>Open</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No new tasks.</EmptyDataTemplate>
    </asp:ListView>
    <div><a href="tasks.aspx">All tasks</a></div>
</asp:Content>
