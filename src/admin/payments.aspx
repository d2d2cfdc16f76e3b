<%@ Page Title="Payments" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="payments.aspx.cs" Inherits="Cosmetics.admin.payments" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Payments</h2>
    <asp:ListView ID="lvacpackages" runat="server" OnPagePropertiesChanging="opc1">
        <LayoutTemplate>
            <table border="1">
                <tr>
                    <th>User</th><th>Mobile</th><th>Package</th><th>Amount</th>
                    <th>Pay Type</th><th>Date</th><th>Collected By</th>
                </tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
            <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacpackages" PageSize="10">
                <Fields>
                    <asp:NumericPagerField />
                </Fields>
            </asp:DataPager>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# getusername(Convert.ToString(Eval("userid"))) %></td>
                <td><%# Eval("mob") %></td>
                <td><%# getpackagename(Convert.ToString(Eval("packageid"))) %></td>
                <td><%# Eval("amount") %></td>
                <td><%# Eval("paytype") %></td>
                <td><%# Eval("paydate", "{0:yyyy-MM-dd}") %></td>
                <td><%# Eval("dboyname") %> <%# Eval("dboymob") %></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>
            <p>No payments.</p>
        </EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
