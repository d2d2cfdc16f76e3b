<%@ Page Title="Suggestions" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="suggestion.aspx.cs" Inherits="Cosmetics.admin.suggestion" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Suggestions</h2>

    <div>
        <p>Suggestion <asp:TextBox ID="txtshow" runat="server" TextMode="MultiLine" ReadOnly="true" /></p>
        <p>Status
            <asp:DropDownList ID="drpstatus" runat="server">
                <asp:ListItem>Processing</asp:ListItem>
                <asp:ListItem>Pending</asp:ListItem>
                <asp:ListItem>Solved</asp:ListItem>
            </asp:DropDownList>
        </p>
        <asp:Button ID="Button1" runat="server" Text="Set Status" OnClick="Button1_Click" Visible="false" />
        <asp:Button ID="Button2" runat="server" Text="Delete" OnClick="Button2_Click" Visible="false" />
    </div>

    <p>Status
        <asp:DropDownList ID="drpsearch" runat="server" AutoPostBack="true" OnSelectedIndexChanged="searchbystat">
            <asp:ListItem Value="0">Select Status</asp:ListItem>
            <asp:ListItem>Processing</asp:ListItem>
            <asp:ListItem>Pending</asp:ListItem>
            <asp:ListItem>Solved</asp:ListItem>
        </asp:DropDownList>
    </p>

    <asp:ListView ID="lvacsugg" runat="server" OnPagePropertiesChanging="opc1">
        <LayoutTemplate>
            <table border="1">
                <tr><th>Id</th><th>User</th><th>Mobile</th><th>Suggestion</th><th>Status</th><th></th></tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
            <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacsugg" PageSize="10">
                <Fields>
                    <asp:NumericPagerField />
                </Fields>
            </asp:DataPager>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("sugid") %></td>
                <td><%# Eval("username") %></td>
                <td><%# Eval("mob") %></td>
                <td><%# Eval("sugdesc") %></td>
                <td><%# Eval("suggstatus") %></td>
                <td>
                    <a href='suggestion.aspx?exe=show&sugid=<%# Eval("sugid") %>'>Show</a>
                    <a href='suggestion.aspx?exe=delete&sugid=<%# Eval("sugid") %>'>Delete</a>
                </td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>
            <p>No suggestions.</p>
        </EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
