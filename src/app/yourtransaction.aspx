<%@ Page Title="Transactions" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="yourtransaction.aspx.cs" Inherits="Cosmetics.app.yourtransaction" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Your transactions</h2>
    <asp:ListView ID="lvactransaction" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Date</th><th>Subscription</th><th>Amount</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("trandate") %></td>
                <td><%# Eval("remark2") %></td>
                <td><%# Eval("dr") %></td>
                <td><a href='transactionslip.aspx?remark2=<%# Convert.ToString(Eval("remark2")).Trim() %>&mob=<%# Convert.ToString(Eval("mob")).Trim() %>'>Slip</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No transactions.</EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
