<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="dashboard.aspx.cs" Inherits="Cosmetics.app.dashboard" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hfmob" runat="server" />
    <asp:HiddenField ID="hfpin" runat="server" />
    <h2>Dashboard</h2>
    <p>
        <asp:LinkButton ID="btnbooking" runat="server" Text="Book a clinic test" OnClick="btnbooking_Click" /> |
        <asp:LinkButton ID="btnmedicinestores" runat="server" Text="Medicine stores" OnClick="btnmedicinestores_Click" /> |
        <asp:LinkButton ID="LinkButton1" runat="server" Text="Clinics" OnClick="LinkButton1_Click" />
    </p>
    <p>Pending bookings: <asp:Label ID="lblservices" runat="server" /> | Active subscriptions: <asp:Label ID="lblsubs" runat="server" /></p>

    <h3>Our services</h3>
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

    <h3>My services</h3>
    <asp:ListView ID="lvacmyservice" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Package</th><th>Service</th><th>Book for</th><th>Status</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("packagename") %></td>
                <td><%# Eval("servicename") %></td>
                <td><%# Eval("bookfor") %></td>
                <td><%# Eval("bookingstatus") %></td>
                <td><a href='serviceslip.aspx?bookid=<%# Eval("bookid") %>&mob=<%# Eval("mob") %>'>Slip</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No pending bookings.</EmptyDataTemplate>
    </asp:ListView>

    <h3>My subscriptions</h3>
    <asp:ListView ID="lvacmysubscription" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Package</th><th>Months</th><th>Amount</th><th>Status</th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("packagename") %></td>
                <td><%# Eval("duration") %></td>
                <td><%# Eval("amount") %></td>
                <td><%# Eval("substatus") %></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No active subscriptions.</EmptyDataTemplate>
    </asp:ListView>

    <h3>Transactions</h3>
    <asp:ListView ID="lvactransaction" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Date</th><th>Amount</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("trandate") %></td>
                <td><%# Eval("dr") %></td>
                <td><a href='transactionslip.aspx?remark2=<%# Eval("remark2") %>&mob=<%# Eval("mob") %>'>Slip</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No transactions.</EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
