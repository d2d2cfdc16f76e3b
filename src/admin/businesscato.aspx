<%@ Page Title="Business categories" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="businesscato.aspx.cs" Inherits="Cosmetics.admin.businesscato" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Business categories</h2>
    <p>Category <asp:TextBox ID="txtcato" runat="server" /></p>
    <p>Status
        <asp:DropDownList ID="drpstatus" runat="server">
            <asp:ListItem Value="Active">Active</asp:ListItem>
            <asp:ListItem Value="Deactive">Deactive</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>
        <asp:Button ID="Button2" runat="server" Text="Save" OnClick="btsave" />
        <asp:Button ID="Button3" runat="server" Text="Update" OnClick="btupdate" Visible="false" />
        <asp:Button ID="Button4" runat="server" Text="Delete" OnClick="delete" Visible="false" />
        <a href="businesscato.aspx">New</a>
    </p>
    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacpin" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Category</th><th>Status</th><th></th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacpin" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("catoname") %></td>
                    <td><%# Eval("catostatus") %></td>
                    <td>
                        <a href='businesscato.aspx?exe=edit&catoid=<%# Convert.ToString(Eval("catoid")).Trim() %>'>Edit</a>
                        <a href='businesscato.aspx?exe=delete&catoid=<%# Convert.ToString(Eval("catoid")).Trim() %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>No categories.</EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
