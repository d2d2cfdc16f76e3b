<%@ Page Title="Packages" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" ValidateRequest="false" CodeBehind="package.aspx.cs" Inherits="Cosmetics.admin.package" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Packages</h2>
    <p><asp:Button ID="Button1" runat="server" Text="Add package" OnClick="btaddpackage" /></p>
    <div id="divmodal" runat="server" visible="false">
        <h3>Package</h3>
        <p>Name <asp:TextBox ID="txtpackagename" runat="server" /></p>
        <p>Amount <asp:TextBox ID="txtamount" runat="server" /></p>
        <p>Status
            <asp:DropDownList ID="drpstatus" runat="server">
                <asp:ListItem Value="Active">Active</asp:ListItem>
                <asp:ListItem Value="Deactive">Deactive</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>Description<br />
            <FTB:FreeTextBox ID="txtdesc" runat="server" Rows="8" Columns="60" />
        </p>
        <p>
            <asp:Button ID="Button2" runat="server" Text="Save" OnClick="btsave" />
            <asp:Button ID="Button3" runat="server" Text="Update" OnClick="btupdate" Visible="false" />
            <asp:Button ID="Button4" runat="server" Text="Delete" OnClick="btdelete" Visible="false" />
            <a href="package.aspx?exe=close">Close</a>
        </p>
    </div>
    <div id="divservicemodal" runat="server" visible="false">
        <h3>Services of package <asp:Label ID="lblpackage" runat="server" /></h3>
        <p>Service <asp:DropDownList ID="drpservice" runat="server" /></p>
        <p>Remark <asp:TextBox ID="txtremark" runat="server" /></p>
        <p>
            <asp:Button ID="btnsave" runat="server" Text="Assign" OnClick="btassign_Click" />
            <asp:Button ID="btnupd" runat="server" Text="Update" OnClick="btnupd_Click" Visible="false" />
            <asp:Button ID="btndel" runat="server" Text="Remove" OnClick="btndel_Click" Visible="false" />
            <a href="package.aspx">Close</a>
        </p>
        <asp:ListView ID="lvacptos" runat="server" OnPagePropertiesChanging="opc2">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Service</th><th>Remark</th><th></th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacptos" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("servicename") %></td>
                    <td><%# Eval("remark") %></td>
                    <td>
                        <a href='package.aspx?exe=view&ptosid=<%# Convert.ToString(Eval("ptosid")).Trim() %>&packageid=<%# Convert.ToString(Eval("packageid")).Trim() %>&packagename=<%# HttpUtility.UrlEncode(Convert.ToString(Eval("packagename")).Trim()) %>'>Edit</a>
                        <a href='package.aspx?exe=del&ptosid=<%# Convert.ToString(Eval("ptosid")).Trim() %>&packageid=<%# Convert.ToString(Eval("packageid")).Trim() %>&packagename=<%# HttpUtility.UrlEncode(Convert.ToString(Eval("packagename")).Trim()) %>'>Remove</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>No services in this package.</EmptyDataTemplate>
        </asp:ListView>
    </div>
    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacpackages" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Package</th><th>Amount</th><th>Status</th><th>Description</th><th></th></tr>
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
                    <td><%# Eval("packagename") %></td>
                    <td><%# Eval("amount") %></td>
                    <td><%# Eval("packagestatus") %></td>
                    <td><%# Eval("packagedesc") %></td>
                    <td>
                        <a href='package.aspx?exe=edit&packageid=<%# Convert.ToString(Eval("packageid")).Trim() %>'>Edit</a>
                        <a href='package.aspx?exe=delete&packageid=<%# Convert.ToString(Eval("packageid")).Trim() %>'>Delete</a>
                        <a href='package.aspx?exe=modal&packageid=<%# Convert.ToString(Eval("packageid")).Trim() %>&packagename=<%# HttpUtility.UrlEncode(Convert.ToString(Eval("packagename")).Trim()) %>'>Services</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>No packages.</EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
