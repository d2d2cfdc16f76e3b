<%@ Page Title="Services of service providers" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="servicetosp.aspx.cs" Inherits="Cosmetics.admin.servicetosp" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Services of service providers</h2>
    <p>Date <asp:Label ID="lblcurrdate" runat="server" /></p>
    <p>Service provider <asp:DropDownList ID="drpsp" runat="server" /></p>
    <p>Service <asp:DropDownList ID="drpservice" runat="server" /></p>
    <p>Status
        <asp:DropDownList ID="drpstatus" runat="server">
            <asp:ListItem Value="Active">Active</asp:ListItem>
            <asp:ListItem Value="Deactive">Deactive</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>Remark <asp:TextBox ID="txtremark" runat="server" /></p>
    <p>
        <asp:Button ID="Button2" runat="server" Text="Save" OnClick="btsave" />
        <asp:Button ID="Button3" runat="server" Text="Update" OnClick="btupdate" Visible="false" />
        <asp:Button ID="Button4" runat="server" Text="Delete" OnClick="delete" Visible="false" />
        <a href="servicetosp.aspx">New</a>
    </p>
    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacstosp" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Service provider</th><th>Service</th><th>Status</th><th>Remark</th><th></th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacstosp" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("spname") %></td>
                    <td><%# Eval("servicename") %></td>
                    <td><%# Eval("sstatus") %></td>
                    <td><%# Eval("remark") %></td>
                    <td>
                        <a href='servicetosp.aspx?exe=edit&stospid=<%# Convert.ToString(Eval("stospid")).Trim() %>'>Edit</a>
                        <a href='servicetosp.aspx?exe=delete&stospid=<%# Convert.ToString(Eval("stospid")).Trim() %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>No services assigned to service providers.</EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
