<%@ Page Title="Test master" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="testmaster.aspx.cs" Inherits="Cosmetics.admin.testmaster" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Test master</h2>

    <div id="divdw" runat="server" visible="false">
        <p>Delete this test?</p>
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click1" />
    </div>

    <p>Test name <asp:TextBox ID="txttestname" runat="server" /></p>
    <p>Description <asp:TextBox ID="txttestdescription" runat="server" TextMode="MultiLine" /></p>
    <p>Short name <asp:TextBox ID="txttestshortname" runat="server" /></p>
    <p>Status
        <asp:DropDownList ID="ddstatus" runat="server">
            <asp:ListItem>Active</asp:ListItem>
            <asp:ListItem>Inactive</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>
        <asp:Button ID="btnsuccess" runat="server" Text="Add" OnClick="btnsuccess_Click" />
        <asp:Button ID="btnupdate" runat="server" Text="Update" OnClick="btnupdate_Click" Visible="false" />
    </p>

    <p>
        Search <asp:TextBox ID="txtsearchtest" runat="server" />
        <asp:Button ID="btnsearch" runat="server" Text="Search" OnClick="btnsearch_Click" />
    </p>

    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacuserbill" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr>
                        <th>Test</th><th>Short name</th><th>Description</th><th>Status</th><th></th>
                    </tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacuserbill" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("testname") %></td>
                    <td><%# Eval("testshort") %></td>
                    <td><%# Eval("testdescription") %></td>
                    <td><%# Eval("status") %></td>
                    <td>
                        <a href='testmaster.aspx?exe=edit&sl=<%# Eval("sl") %>'>Edit</a>
                        <a href='testmaster.aspx?exe=delete&sl=<%# Eval("sl") %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No tests.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
