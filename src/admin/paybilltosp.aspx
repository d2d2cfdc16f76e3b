<%@ Page Title="Provider Payouts" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="paybilltosp.aspx.cs" Inherits="Cosmetics.admin.paybilltosp" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Service Provider Bills</h2>
    <p>Total paid <asp:Label ID="lbltotamount" runat="server" /></p>

    <div>
        <p>Package <asp:Label ID="lblsericena" runat="server" /></p>
        <p>Service Provider <asp:Label ID="lblspna" runat="server" /></p>
        <p>Amount <asp:Label ID="lblamount" runat="server" /></p>
        <p>Transaction Id <asp:TextBox ID="txttransid" runat="server" /></p>
        <p>Remark <asp:TextBox ID="txtremark" runat="server" /></p>
        <asp:HiddenField ID="hfspid" runat="server" />
        <asp:Button ID="Button2" runat="server" Text="Pay" OnClick="Button2_Click" Visible="false" />
    </div>

    <div id="divlistview" runat="server">
        <h3>Pending</h3>
        <asp:ListView ID="lvacbill" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Bill Id</th><th>Book Id</th><th>Service Provider</th><th>Mobile</th><th>Package</th><th>Amount</th><th></th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacbill" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("spbillid") %></td>
                    <td><%# Eval("bookid") %></td>
                    <td><%# getsp(Convert.ToString(Eval("spmob"))) %></td>
                    <td><%# Eval("spmob") %></td>
                    <td><%# getpackage(Convert.ToString(Eval("packageid"))) %></td>
                    <td><%# Eval("amount") %></td>
                    <td><a href='paybilltosp.aspx?exe=edit&packageid=<%# Eval("packageid") %>&spmob=<%# Eval("spmob") %>&amount=<%# Eval("amount") %>&spbillid=<%# Eval("spbillid") %>'>Pay</a></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No pending bills.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>

    <div id="div1" runat="server">
        <h3>Waiting (task running)</h3>
        <asp:ListView ID="lvacnexttopay" runat="server" OnPagePropertiesChanging="opc3">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Bill Id</th><th>Book Id</th><th>Service Provider</th><th>Mobile</th><th>Package</th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacnexttopay" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("spbillid") %></td>
                    <td><%# Eval("bookid") %></td>
                    <td><%# getsp(Convert.ToString(Eval("spmob"))) %></td>
                    <td><%# Eval("spmob") %></td>
                    <td><%# getpackage(Convert.ToString(Eval("packageid"))) %></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No bills waiting.</p>
            </EmptyDataTemplate>
        </asp:ListView>

        <h3>Paid</h3>
        <asp:ListView ID="lvacpaydone" runat="server" OnPagePropertiesChanging="opc2">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Bill Id</th><th>Book Id</th><th>Service Provider</th><th>Mobile</th><th>Package</th><th>Amount</th><th>Transaction Id</th><th>Remark</th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacpaydone" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("spbillid") %></td>
                    <td><%# Eval("bookid") %></td>
                    <td><%# getsp(Convert.ToString(Eval("spmob"))) %></td>
                    <td><%# Eval("spmob") %></td>
                    <td><%# getpackage(Convert.ToString(Eval("packageid"))) %></td>
                    <td><%# Eval("amount") %></td>
                    <td><%# Eval("transid") %></td>
                    <td><%# Eval("remark") %></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No paid bills.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
