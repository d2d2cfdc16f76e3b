<%@ Page Title="Approved Subscriptions" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="apvsubs.aspx.cs" Inherits="Cosmetics.admin.apvsubs" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Approved Subscriptions</h2>

    <div id="divmodal" runat="server" visible="false">
        <h3>Subscription</h3>
        <p>User <asp:Label ID="lblusername" runat="server" /></p>
        <p>Mobile <asp:Label ID="lblusermob" runat="server" /></p>
        <p>Package <asp:Label ID="lblpackage" runat="server" /></p>
        <p>Amount <asp:Label ID="lblamount" runat="server" /></p>
        <p>Months <asp:Label ID="lblduration" runat="server" /></p>
        <p>Status <asp:Label ID="lblstatus" runat="server" /></p>
        <p>Start Date <asp:Label ID="lblstdate" runat="server" /></p>
        <p>End Date <asp:Label ID="lblexpdate" runat="server" /></p>
        <p>Pay Type <asp:Label ID="lblpaytype" runat="server" /></p>
        <h4>Collection</h4>
        <p>Delivery Person <asp:Label ID="lbldboy" runat="server" /></p>
        <p>Delivery Person Mobile <asp:Label ID="lbldboymob" runat="server" /></p>
        <p>Amount Status <asp:Label ID="lblamtstatus" runat="server" /></p>
        <a href="apvsubs.aspx">Close</a>
    </div>

    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacpackages" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr>
                        <th>Id</th><th>User</th><th>Mobile</th><th>Package</th><th>Months</th>
                        <th>Amount</th><th>Start</th><th>End</th><th>Status</th><th></th>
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
                    <td><%# Eval("subscriptionid") %></td>
                    <td><%# Eval("username") %></td>
                    <td><%# Eval("mob") %></td>
                    <td><%# Eval("packagename") %></td>
                    <td><%# Eval("duration") %></td>
                    <td><%# Eval("amount") %></td>
                    <td><%# Eval("startdate", "{0:yyyy-MM-dd}") %></td>
                    <td><%# Eval("enddate", "{0:yyyy-MM-dd}") %></td>
                    <td><%# Eval("substatus") %></td>
                    <td><a href='apvsubs.aspx?exe=view&subscriptionid=<%# Eval("subscriptionid") %>&userid=<%# Eval("userid") %>'>View</a></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No approved subscriptions.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
