<%@ Page Title="Clinics" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="cliniclist.aspx.cs" Inherits="Cosmetics.app.ClinicList" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Clinics</h2>
    <p>Pincode <asp:TextBox ID="txtpincode" runat="server" />
        <asp:Button ID="btnsearch" runat="server" Text="Search" OnClick="btnsearch_Click" /></p>
    <div id="divlistview" runat="server">
        <asp:ListView ID="lvClinics" runat="server">
            <LayoutTemplate>
                <table border="1">
                    <tr><th>Clinic</th><th>Address</th><th>City</th><th>Pincode</th><th>Phone</th><th></th></tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ClinicName") %></td>
                    <td><%# Eval("ClinicAddress") %></td>
                    <td><%# Eval("City") %></td>
                    <td><%# Eval("Pincode") %></td>
                    <td><%# Eval("PhoneNumber") %></td>
                    <td><a href='testbookingpage.aspx?id=<%# Eval("sl") %>'>Tests</a></td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>No clinics found.</EmptyDataTemplate>
        </asp:ListView>
    </div>
</asp:Content>
