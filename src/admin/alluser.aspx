<%@ Page Title="Users" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="alluser.aspx.cs" Inherits="Cosmetics.admin.alluser" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Users</h2>

    <div id="divhead" runat="server">
        <asp:Button ID="Button1" runat="server" Text="Add user" OnClick="btadduser" />
    </div>

    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacpackages" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr>
                        <th>Name</th><th>Mobile</th><th>Mail</th><th>Type</th><th>Status</th><th></th>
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
                    <td><%# Eval("fname") %> <%# Eval("lname") %></td>
                    <td><%# Eval("mob") %></td>
                    <td><%# Eval("mail") %></td>
                    <td><%# Eval("usertype") %></td>
                    <td><%# Eval("userstatus") %></td>
                    <td>
                        <a href='alluser.aspx?exe=edit&userid=<%# Convert.ToString(Eval("userid")).Trim() %>'>Edit</a>
                        <a href='alluser.aspx?exe=delete&userid=<%# Convert.ToString(Eval("userid")).Trim() %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No users.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>

    <div id="divform" runat="server" visible="false">
        <p><a href="alluser.aspx?exe=close">Close</a></p>
        <p>
            <asp:Image ID="imgphoto" runat="server" Width="96" Height="96" AlternateText="photo" /><br />
            Photo <ajaxToolkit:AjaxFileUpload ID="AjaxFileUpload1" runat="server" OnUploadComplete="picupload" />
        </p>
        <p>User type
            <asp:DropDownList ID="drpusertype" runat="server">
                <asp:ListItem>User</asp:ListItem>
                <asp:ListItem>Admin</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>First name <asp:TextBox ID="txtfname" runat="server" /></p>
        <p>Last name <asp:TextBox ID="txtlname" runat="server" /></p>
        <p>Mobile <asp:TextBox ID="txtmob" runat="server" MaxLength="10" /></p>
        <p>Date of birth <asp:TextBox ID="txtdob" runat="server" /></p>
        <p>Gender
            <asp:DropDownList ID="drpgender" runat="server">
                <asp:ListItem>Select Gender</asp:ListItem>
                <asp:ListItem>Male</asp:ListItem>
                <asp:ListItem>Female</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>Age group
            <asp:DropDownList ID="drpagegroup" runat="server">
                <asp:ListItem>Select Age Group</asp:ListItem>
                <asp:ListItem>Below 18</asp:ListItem>
                <asp:ListItem>18-30</asp:ListItem>
                <asp:ListItem>31-45</asp:ListItem>
                <asp:ListItem>46-60</asp:ListItem>
                <asp:ListItem>Above 60</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>Blood group
            <asp:DropDownList ID="drpbloodgroup" runat="server">
                <asp:ListItem>Select Blood Group</asp:ListItem>
                <asp:ListItem>A+</asp:ListItem>
                <asp:ListItem>A-</asp:ListItem>
                <asp:ListItem>B+</asp:ListItem>
                <asp:ListItem>B-</asp:ListItem>
                <asp:ListItem>AB+</asp:ListItem>
                <asp:ListItem>AB-</asp:ListItem>
                <asp:ListItem>O+</asp:ListItem>
                <asp:ListItem>O-</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>Status
            <asp:DropDownList ID="drpuserstatus" runat="server">
                <asp:ListItem>Active</asp:ListItem>
                <asp:ListItem>Deactive</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>Mail <asp:TextBox ID="txtmail" runat="server" /></p>
        <p>Password <asp:TextBox ID="txtpass" runat="server" /></p>
        <p>Pincode <asp:DropDownList ID="drppincode" runat="server" /></p>
        <p>Address <asp:TextBox ID="txtadd" runat="server" TextMode="MultiLine" /></p>
        <p>
            <asp:Button ID="Button2" runat="server" Text="Save" OnClick="btsave" />
            <asp:Button ID="Button3" runat="server" Text="Update" OnClick="btupdate" Visible="false" />
            <asp:Button ID="Button4" runat="server" Text="Delete" OnClick="btdelete" Visible="false" />
        </p>
    </div>
</asp:Content>
