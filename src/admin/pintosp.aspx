<%@ Page Title="Pincodes of service providers" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="pintosp.aspx.cs" Inherits="Cosmetics.admin.pintosp" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Pincodes of service providers</h2>
    <p>Service provider <asp:DropDownList ID="drpsp" runat="server" />
        <asp:HiddenField ID="hfspid" runat="server" /></p>
    <p>Pincode <asp:DropDownList ID="drppincode" runat="server" /></p>
    <p>Remark <asp:TextBox ID="txtremark" runat="server" /></p>
    <p>
        <asp:Button ID="Button2" runat="server" Text="Save" OnClick="btsave" />
        <asp:Button ID="Button3" runat="server" Text="Update" OnClick="btupdate" Visible="false" />
        <asp:Button ID="Button4" runat="server" Text="Delete" OnClick="delete" Visible="false" />
        <a href="pintosp.aspx">New</a>
    </p>
    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacpin" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Service provider</th><th>Pincode</th><th>Remark</th><th></th></tr>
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
                    <td><%# Eval("spname") %></td>
                    <td><%# Eval("pincode") %></td>
                    <td><%# Eval("remark") %></td>
                    <td>
                        <a href='pintosp.aspx?exe=edit&ptospid=<%# Convert.ToString(Eval("ptospid")).Trim() %>'>Edit</a>
                        <a href='pintosp.aspx?exe=delete&ptospid=<%# Convert.ToString(Eval("ptospid")).Trim() %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>No pincodes assigned to service providers.</EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
