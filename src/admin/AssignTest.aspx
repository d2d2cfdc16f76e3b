<%@ Page Title="Tests of a clinic" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="AssignTest.aspx.cs" Inherits="Cosmetics.admin.AssignTest" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Tests of a clinic</h2>

    <div id="divdw" runat="server" visible="false">
        <p>Delete this test of the clinic?</p>
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click1" />
    </div>

    <p>Clinic <asp:DropDownList ID="ddloadclinic" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddloadclinic_SelectedIndexChanged" /></p>
    <p>Test name <asp:TextBox ID="txttest" runat="server" /></p>
    <p>Price <asp:TextBox ID="txttestprice" runat="server" /></p>
    <p>Offer price <asp:TextBox ID="txtofferprice" runat="server" /></p>
    <p>Description <asp:TextBox ID="txttestdescription" runat="server" TextMode="MultiLine" /></p>
    <p>Short name <asp:TextBox ID="txttestshortname" runat="server" /></p>
    <p>Status
        <asp:DropDownList ID="ddstatus" runat="server">
            <asp:ListItem>Active</asp:ListItem>
            <asp:ListItem>Inactive</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>
        <asp:Button ID="btnsuccess" runat="server" Text="Assign" OnClick="btnsuccess_Click" />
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
                        <th>Clinic</th><th>Test</th><th>Short name</th><th>Price</th><th>Offer price</th><th>Status</th><th></th>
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
                    <td><%# Eval("clinicname") %></td>
                    <td><%# Eval("testname") %></td>
                    <td><%# Eval("testshort") %></td>
                    <td><%# Eval("testprice") %></td>
                    <td><%# Eval("discount") %></td>
                    <td><%# Eval("status") %></td>
                    <td>
                        <a href='AssignTest.aspx?exe=edit&sl=<%# Eval("sl") %>'>Edit</a>
                        <a href='AssignTest.aspx?exe=delete&sl=<%# Eval("sl") %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No tests assigned.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
