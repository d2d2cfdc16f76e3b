<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="dashboard.aspx.cs" Inherits="Cosmetics.admin.dashboard" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Dashboard</h2>
    <p>
        Packages: <asp:Label ID="lbltotpackages" runat="server" /> |
        Pending bookings: <asp:Label ID="lbltotbookings" runat="server" /> |
        Active subscriptions: <asp:Label ID="lbltotsubs" runat="server" /> |
        Users: <asp:Label ID="lbltotuser" runat="server" /> |
        Active service providers: <asp:Label ID="lbltotsp" runat="server" />
    </p>
    <div id="divlistview" runat="server">
        <h3>Latest users</h3>
        <asp:ListView ID="lvacpackages" runat="server">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Name</th><th>Mobile</th><th>Mail</th><th>Type</th><th>Status</th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr><td><%# Eval("fname") %> <%# Eval("lname") %></td><td><%# Eval("mob") %></td><td><%# Eval("mail") %></td><td><%# Eval("usertype") %></td><td><%# Eval("userstatus") %></td></tr>
            </ItemTemplate>
            <EmptyDataTemplate>None.</EmptyDataTemplate>
        </asp:ListView>
    </div>
    <div id="div1" runat="server">
        <h3>Pending bookings</h3>
        <asp:ListView ID="lvacbook" runat="server">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Booking</th><th>User</th><th>Package</th><th>Service</th><th>Booked for</th><th>Pincode</th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr><td><%# Eval("bookid") %></td><td><%# getusername(Convert.ToString(Eval("userid"))) %></td><td><%# getpackagename(Convert.ToString(Eval("packageid"))) %></td><td><%# Eval("servicename") %></td><td><%# Eval("bookfor") %></td><td><%# Eval("pincode") %></td></tr>
            </ItemTemplate>
            <EmptyDataTemplate>None.</EmptyDataTemplate>
        </asp:ListView>
    </div>
    <div id="div2" runat="server">
        <h3>Latest subscriptions</h3>
        <asp:ListView ID="lvacsubs" runat="server">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Subscription</th><th>User</th><th>Package</th><th>Amount</th><th>Status</th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr><td><%# Eval("subscriptionid") %></td><td><%# getusername(Convert.ToString(Eval("userid"))) %></td><td><%# getpackagename(Convert.ToString(Eval("packageid"))) %></td><td><%# Eval("amount") %></td><td><%# Eval("substatus") %></td></tr>
            </ItemTemplate>
            <EmptyDataTemplate>None.</EmptyDataTemplate>
        </asp:ListView>
    </div>
    <div>
        <h3>Latest payments</h3>
        <asp:ListView ID="lvacpayment" runat="server">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>User</th><th>Package</th><th>Amount</th><th>Date</th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr><td><%# getusername(Convert.ToString(Eval("userid"))) %></td><td><%# getpackagename(Convert.ToString(Eval("packageid"))) %></td><td><%# Eval("amount") %></td><td><%# Eval("paydate") %></td></tr>
            </ItemTemplate>
            <EmptyDataTemplate>None.</EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
