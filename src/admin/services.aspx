<%@ Page Title="Services" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="services.aspx.cs" Inherits="Cosmetics.admin.services" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Services</h2>
    <p>Service <asp:TextBox ID="txtservice" runat="server" /></p>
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
        <a href="services.aspx">New</a>
    </p>
    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacservices" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Service</th><th>Status</th><th>Remark</th><th></th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacservices" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("servicename") %></td>
                    <td><%# Eval("servicestatus") %></td>
                    <td><%# Eval("remark") %></td>
                    <td>
                        <a href='services.aspx?exe=edit&serviceid=<%# Convert.ToString(Eval("serviceid")).Trim() %>'>Edit</a>
                        <a href='services.aspx?exe=delete&serviceid=<%# Convert.ToString(Eval("serviceid")).Trim() %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>No services.</EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
