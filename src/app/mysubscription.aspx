<%@ Page Title="My subscriptions" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="mysubscription.aspx.cs" Inherits="Cosmetics.app.mysubscription" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>My subscriptions</h2>
    <asp:ListView ID="lvacmysubscription" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Subscription</th><th>Package</th><th>Months</th><th>Amount</th><th>Start</th><th>End</th><th>Status</th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("subscriptionid") %></td>
                <td><%# Eval("packagename") %></td>
                <td><%# Eval("duration") %></td>
                <td><%# Eval("amount") %></td>
                <td><%# Eval("startdate") %></td>
                <td><%# Eval("enddate") %></td>
                <td><%# Eval("substatus") %></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No active subscriptions.</EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
