<%@ Page Title="Customer Bills" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="paybilltoadmin.aspx.cs" Inherits="Cosmetics.admin.paybilltoadmin" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Customer Bills</h2>
    <p>Total collected <asp:Label ID="lbltotcolamount" runat="server" /></p>
    <p>Commission <asp:Label ID="lblcom" runat="server" /></p>

    <div>
        <p>Package <asp:Label ID="lblpackage" runat="server" /></p>
        <p>User <asp:Label ID="lblusername" runat="server" /></p>
        <p>Mobile <asp:Label ID="lblmob" runat="server" /></p>
        <p>Amount <asp:Label ID="lblamount" runat="server" /></p>
        <p>Bill Date <asp:Label ID="lbldelidate" runat="server" /></p>
        <p>Transaction Id <asp:TextBox ID="txttransid" runat="server" /></p>
        <p>Remark <asp:TextBox ID="txtremark" runat="server" /></p>
        <asp:Button ID="Button2" runat="server" Text="Collected" OnClick="Button2_Click" Visible="false" />
    </div>

    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacuserbill" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr>
                        <th>Bill Id</th><th>Book Id</th><th>User</th><th>Mobile</th><th>Package</th>
                        <th>Amount</th><th>Pay Type</th><th>Date</th><th>Status</th><th></th>
                    </tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacuserbill" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ubillid") %></td>
                    <td><%# Eval("bookid") %></td>
                    <td><%# getuser(Convert.ToString(Eval("userid"))) %></td>
                    <td><%# getusermob(Convert.ToString(Eval("userid"))) %></td>
                    <td><%# getpackage(Convert.ToString(Eval("packageid"))) %></td>
                    <td><%# Eval("totamount") %></td>
                    <td><%# Eval("paytype") %></td>
                    <td><%# Eval("paydate", "{0:yyyy-MM-dd}") %></td>
                    <td><%# Eval("paystatus") %></td>
                    <td><a href='paybilltoadmin.aspx?exe=edit&packageid=<%# Eval("packageid") %>&userid=<%# Eval("userid") %>&ubillid=<%# Eval("ubillid") %>'>Collect</a></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No bills in processing.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
