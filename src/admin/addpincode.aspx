<%@ Page Title="Pincodes" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="addpincode.aspx.cs" Inherits="Cosmetics.admin.addpincode" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Pincodes</h2>
    <p>Pincode <asp:TextBox ID="txtpin" runat="server" /></p>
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
        <a href="addpincode.aspx">New</a>
    </p>
    <asp:ListView ID="lvacpin" runat="server" OnPagePropertiesChanging="opc1">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Pincode</th><th>Status</th><th>Remark</th><th></th></tr>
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
                <td><%# Eval("pincode") %></td>
                <td><%# Eval("pinstatus") %></td>
                <td><%# Eval("remark") %></td>
                <td>
                    <a href='addpincode.aspx?exe=edit&pinid=<%# Convert.ToString(Eval("pinid")).Trim() %>'>Edit</a>
                    <a href='addpincode.aspx?exe=delete&pinid=<%# Convert.ToString(Eval("pinid")).Trim() %>'>Delete</a>
                </td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No pincodes.</EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
