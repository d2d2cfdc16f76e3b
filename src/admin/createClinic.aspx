<%@ Page Title="Clinic" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="createClinic.aspx.cs" Inherits="Cosmetics.admin.createClinic" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Clinic</h2>
    <p><a href="AllClinic.aspx">All clinics</a></p>
    <p>Clinic name <asp:TextBox ID="txtClinicName" runat="server" /></p>
    <p>Pincode <asp:TextBox ID="txtPincode" runat="server" MaxLength="6" /></p>
    <p>Address <asp:TextBox ID="txtClinicAddress" runat="server" TextMode="MultiLine" /></p>
    <p>Description <asp:TextBox ID="txtClinicDescription" runat="server" TextMode="MultiLine" /></p>
    <p>City <asp:TextBox ID="txtCity" runat="server" /></p>
    <p>District <asp:TextBox ID="txtDistrict" runat="server" /></p>
    <p>State <asp:TextBox ID="txtState" runat="server" /></p>
    <p>Country <asp:TextBox ID="txtCountry" runat="server" /></p>
    <p>Phone <asp:TextBox ID="txtPhoneNumber" runat="server" /></p>
    <p>Mail <asp:TextBox ID="txtEmail" runat="server" /></p>
    <p>Owner name <asp:TextBox ID="txtOwnerName" runat="server" /></p>
    <p>Owner number <asp:TextBox ID="txtOwnerNumber" runat="server" /></p>
    <p>WhatsApp <asp:TextBox ID="txtWhatsapp" runat="server" /></p>
    <p>Registration date <asp:TextBox ID="txtRegistrationDate" runat="server" /></p>
    <p><asp:CheckBox ID="chkNABL" runat="server" Text="NABL" /> NABL number <asp:TextBox ID="txtNABLNumber" runat="server" /></p>
    <p>Registration number <asp:TextBox ID="txtRegNumber" runat="server" /></p>
    <p>Status
        <asp:DropDownList ID="ddstatus" runat="server">
            <asp:ListItem>Select Status</asp:ListItem>
            <asp:ListItem>Active</asp:ListItem>
            <asp:ListItem>Inactive</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>
        <asp:Button ID="btnSubmit" runat="server" Text="Create" OnClick="btnCreate_Click" />
        <asp:Button ID="btnupdtdate" runat="server" Text="Update" OnClick="btnupdtdate_Click" Visible="false" />
    </p>
</asp:Content>
