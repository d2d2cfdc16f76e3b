<%@ Page Title="Cash Collection" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="subspaycol.aspx.cs" Inherits="Cosmetics.admin.subspaycol" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Subscription Cash Collection</h2>

    <div>
        <p>Delivery Person <asp:TextBox ID="txtdboy" runat="server" ReadOnly="true" /></p>
        <p>Delivery Person Mobile <asp:TextBox ID="txtdboymob" runat="server" ReadOnly="true" /></p>
        <p>Package <asp:TextBox ID="txtpackage" runat="server" ReadOnly="true" /></p>
        <p>Amount <asp:TextBox ID="txtamount" runat="server" ReadOnly="true" /></p>
        <p>Remark <asp:TextBox ID="txtremark" runat="server" /></p>
        <asp:HiddenField ID="hfdboymob" runat="server" />
        <asp:HiddenField ID="hfspid" runat="server" />
        <asp:Button ID="Button2" runat="server" Text="Collected" OnClick="btsave" />
    </div>

    <div id="divlistview" runat="server">
        <asp:ListView ID="lvaccashcollect" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr>
                        <th>Col Id</th><th>User</th><th>Mobile</th><th>Package</th><th>Months</th>
                        <th>Amount</th><th>Delivery Person</th><th>Delivery Mobile</th><th>Status</th><th></th>
                    </tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvaccashcollect" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("colid") %></td>
                    <td><%# Eval("username") %></td>
                    <td><%# Eval("usermob") %></td>
                    <td><%# Eval("packagename") %></td>
                    <td><%# Eval("duration") %></td>
                    <td><%# Eval("cr") %></td>
                    <td><%# Eval("dboyname") %></td>
                    <td><%# Eval("dboymob") %></td>
                    <td><%# Eval("amtstatus") %></td>
                    <td><a href='subspaycol.aspx?exe=view&colid=<%# Eval("colid") %>&dboymob=<%# Eval("dboymob") %>'>View</a></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No pending collections.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
