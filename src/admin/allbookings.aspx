<%@ Page Title="Bookings" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="allbookings.aspx.cs" Inherits="Cosmetics.admin.allbookings" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Bookings</h2>
    <asp:Button ID="Button1" runat="server" Text="Add Booking" OnClick="btaddpackage" />
    <asp:HiddenField ID="hfcurrmonth" runat="server" />

    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacpackages" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr>
                        <th>Book Id</th><th>User</th><th>Mobile</th><th>Package</th><th>Service</th>
                        <th>Book For</th><th>Address</th><th>Pincode</th><th>Status</th><th></th>
                    </tr>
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
                    <td><%# Eval("bookid") %></td>
                    <td><%# Eval("username") %></td>
                    <td><%# Eval("mob") %></td>
                    <td><%# Eval("packagename") %></td>
                    <td><%# Eval("servicename") %></td>
                    <td><%# Eval("bookfor", "{0:yyyy-MM-dd}") %></td>
                    <td><%# Eval("useradd") %></td>
                    <td><%# Eval("pincode") %></td>
                    <td><%# Eval("bookingstatus") %></td>
                    <td>
                        <a href='allbookings.aspx?exe=edit&bookid=<%# Eval("bookid") %>&userid=<%# Eval("userid") %>'>Edit</a>
                        <a href='allbookings.aspx?exe=delete&bookid=<%# Eval("bookid") %>&userid=<%# Eval("userid") %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No bookings.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>

    <div id="divmodal" runat="server" visible="false">
        <h3>Booking</h3>
        <p>User <asp:DropDownList ID="drpuser" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpuser_SelectedIndexChanged" /></p>
        <p>Package <asp:DropDownList ID="drppackage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drppackage_SelectedIndexChanged" /></p>
        <p>Service <asp:DropDownList ID="drpservice" runat="server" /></p>
        <p>Mobile <asp:TextBox ID="txtmob" runat="server" /></p>
        <p>Mail <asp:TextBox ID="txtmail" runat="server" /></p>
        <p>Date <asp:TextBox ID="txtdate" runat="server" placeholder="yyyy-mm-dd" /></p>
        <p>Pincode <asp:TextBox ID="txtpin" runat="server" /></p>
        <p>Address <asp:TextBox ID="txtadd" runat="server" TextMode="MultiLine" /></p>
        <asp:HiddenField ID="hfuid" runat="server" />
        <asp:HiddenField ID="hfpacid" runat="server" />
        <asp:Button ID="Button2" runat="server" Text="Save" OnClick="btsave" />
        <asp:Button ID="Button3" runat="server" Text="Update" OnClick="btupdate" Visible="false" />
        <asp:Button ID="Button4" runat="server" Text="Delete" OnClick="btdelete" Visible="false" />
        <a href="allbookings.aspx?exe=close">Close</a>
    </div>
</asp:Content>
