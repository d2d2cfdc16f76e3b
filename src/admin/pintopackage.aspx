<%@ Page Title="Pincodes of packages" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="pintopackage.aspx.cs" Inherits="Cosmetics.admin.pintopackage" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Pincodes of packages</h2>
    <p>Package <asp:DropDownList ID="drppackage" runat="server" />
        <asp:HiddenField ID="hfpackageid" runat="server" /></p>
    <p>Pincode <asp:DropDownList ID="drppincode" runat="server" /></p>
    <p>Remark <asp:TextBox ID="txtremark" runat="server" /></p>
    <p>
        <asp:Button ID="Button2" runat="server" Text="Save" OnClick="btsave" />
        <asp:Button ID="Button3" runat="server" Text="Update" OnClick="btupdate" Visible="false" />
        <asp:Button ID="Button4" runat="server" Text="Delete" OnClick="delete" Visible="false" />
        <a href="pintopackage.aspx">New</a>
    </p>
    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacpin" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Package</th><th>Pincode</th><th>Remark</th><th></th></tr>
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
                    <td><%# Eval("packagename") %></td>
                    <td><%# Eval("pincode") %></td>
                    <td><%# Eval("remark") %></td>
                    <td>
                        <a href='pintopackage.aspx?exe=edit&ptopid=<%# Convert.ToString(Eval("ptopid")).Trim() %>'>Edit</a>
                        <a href='pintopackage.aspx?exe=delete&ptopid=<%# Convert.ToString(Eval("ptopid")).Trim() %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>No pincodes assigned to packages.</EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
