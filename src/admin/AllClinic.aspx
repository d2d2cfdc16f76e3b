<%@ Page Title="Clinics" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="AllClinic.aspx.cs" Inherits="Cosmetics.admin.AllClinic" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Clinics</h2>

    <div id="divdw" runat="server" visible="false">
        <p>Delete this clinic?</p>
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click1" />
    </div>

    <p>
        Clinic name <asp:TextBox ID="txtsearchname" runat="server" />
        <asp:Button ID="btnsearch" runat="server" Text="Search" OnClick="btnsearch_Click" />
        <asp:Button ID="btnaddingnewitem" runat="server" Text="Add clinic" OnClick="btnaddingnewitem_Click" />
    </p>

    <asp:ListView ID="lvClinic" runat="server" OnPagePropertiesChanging="opc1">
        <LayoutTemplate>
            <table border="1">
                <tr>
                    <th>Clinic</th><th>Pincode</th><th>City</th><th>Phone</th><th>WhatsApp</th><th>Owner</th><th>Status</th><th></th>
                </tr>
                <tr id="itemPlaceholder" runat="server"></tr>
            </table>
            <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvClinic" PageSize="10">
                <Fields>
                    <asp:NumericPagerField />
                </Fields>
            </asp:DataPager>
        </LayoutTemplate>
        <ItemTemplate>
            <tr>
                <td><%# Eval("ClinicName") %></td>
                <td><%# Eval("Pincode") %></td>
                <td><%# Eval("City") %></td>
                <td><%# Eval("PhoneNumber") %></td>
                <td><%# Eval("Whatsapp") %></td>
                <td><%# Eval("OwnerName") %></td>
                <td><span class='<%# GetBadgeClass(Convert.ToString(Eval("Status"))) %>'><%# Eval("Status") %></span></td>
                <td>
                    <a href='createClinic.aspx?exe=edit&id=<%# Eval("SL") %>'>Edit</a>
                    <a href='AllClinic.aspx?exe=delete&id=<%# Eval("SL") %>'>Delete</a>
                </td>
            </tr>
        </ItemTemplate>
        <EmptyDataTemplate>
            <p>No clinics.</p>
        </EmptyDataTemplate>
    </asp:ListView>
</asp:Content>
