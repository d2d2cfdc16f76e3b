<%@ Page Title="Clinic tests" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="testbookingpage.aspx.cs" Inherits="Cosmetics.app.testbookingpage" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbllabname" runat="server" /></h2>
    <p><asp:Label ID="lbladdress" runat="server" /></p>
    <p><asp:Label ID="lblclinicdescription" runat="server" /></p>
    <p>Test name <asp:TextBox ID="txtsearchname" runat="server" />
        <asp:Button ID="btnsearchname" runat="server" Text="Search by name" OnClick="btnsearchname_Click" /></p>
    <p>Short name <asp:TextBox ID="txtsearchshort" runat="server" />
        <asp:Button ID="btnsearch" runat="server" Text="Search by short name" OnClick="btnsearch_Click" /></p>
    <asp:ListView ID="lvacservice" runat="server">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Short name</th><th>Test</th><th>Price</th><th>Offer price</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("testshort") %></td>
                <td><%# Eval("testname") %></td>
                <td><%# Eval("testprice") %></td>
                <td><%# Eval("discount") %></td>
                <td><a href='testdetail.aspx?id=<%# Eval("sl") %>'>Details</a></td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>No tests found.</EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
