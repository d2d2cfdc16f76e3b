<%@ Page Title="Subscription" Language="C#" MasterPageFile="~/app/app.master" AutoEventWireup="true" CodeBehind="subscription.aspx.cs" Inherits="Cosmetics.app.subscription" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <div id="divsubs" runat="server">
        <h2>Subscribe</h2>
        <p>Package
            <asp:DropDownList ID="drppackage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drppackage_SelectedIndexChanged" />
        </p>
        <p>Duration
            <asp:DropDownList ID="drpduration" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpduration_SelectedIndexChanged">
                <asp:ListItem Text="Select Duration" Value="0" />
                <asp:ListItem Text="1 Month" Value="1" />
                <asp:ListItem Text="3 Months" Value="3" />
                <asp:ListItem Text="6 Months" Value="6" />
                <asp:ListItem Text="12 Months" Value="12" />
            </asp:DropDownList>
        </p>
        <p>Amount <asp:TextBox ID="txtamount" runat="server" /></p>
        <p>Mail <asp:TextBox ID="txtmail" runat="server" /></p>
        <p>Remark <asp:TextBox ID="txtremark" runat="server" /></p>
        <asp:Button ID="Button2" runat="server" Text="Send OTP" OnClick="Button2_Click" />
    </div>
</asp:Content>
