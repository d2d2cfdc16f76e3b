<%@ Page Title="Service providers" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="serviceprovider.aspx.cs" Inherits="Cosmetics.admin.serviceprovider" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <h2>Service providers</h2>

    <div id="divhead" runat="server">
        <asp:Button ID="Button1" runat="server" Text="Add service provider" OnClick="btadduser" />
    </div>

    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacsp" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr>
                        <th>Name</th><th>Mobile</th><th>Mail</th><th>Category</th><th>Status</th><th>Commission</th><th></th>
                    </tr>
                    <tr id="itemPlaceholder" runat="server"></tr>
                </table>
                <asp:DataPager ID="DataPager1" runat="server" PagedControlID="lvacsp" PageSize="10">
                    <Fields>
                        <asp:NumericPagerField />
                    </Fields>
                </asp:DataPager>
            </LayoutTemplate>
            <ItemTemplate>
                <tr>
                    <td><%# Eval("spname") %></td>
                    <td><%# Eval("spmob") %></td>
                    <td><%# Eval("spmail") %></td>
                    <td><%# Eval("catoname") %></td>
                    <td><%# Eval("spstatus") %></td>
                    <td><%# Eval("commision") %> <%# Eval("commisiontype") %></td>
                    <td>
                        <a href='serviceprovider.aspx?exe=edit&spid=<%# Convert.ToString(Eval("spid")).Trim() %>'>Edit</a>
                        <a href='serviceprovider.aspx?exe=delete&spid=<%# Convert.ToString(Eval("spid")).Trim() %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No service providers.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>

    <div id="divform" runat="server" visible="false">
        <p><a href="serviceprovider.aspx?exe=close">Close</a></p>
        <p>
            <asp:Image ID="imgphoto" runat="server" Width="96" Height="96" AlternateText="photo" /><br />
            Photo <ajaxToolkit:AjaxFileUpload ID="upprovider" runat="server" OnUploadComplete="picupload" />
        </p>
        <p>Business category <asp:DropDownList ID="drpbusinesscato" runat="server" />
            <asp:HiddenField ID="hfcatoid" runat="server" /></p>
        <p>Status
            <asp:DropDownList ID="drpuserstatus" runat="server">
                <asp:ListItem>Select Status</asp:ListItem>
                <asp:ListItem>Active</asp:ListItem>
                <asp:ListItem>Deactive</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>Name <asp:TextBox ID="txtproviderna" runat="server" /></p>
        <p>Mobile <asp:TextBox ID="txtmob" runat="server" MaxLength="10" /></p>
        <p>Mail <asp:TextBox ID="txtmail" runat="server" /></p>
        <p>Trade licence no. <asp:TextBox ID="txttradeno" runat="server" />
            Trade licence <ajaxToolkit:AjaxFileUpload ID="uptl" runat="server" OnUploadComplete="tradeupload" /></p>
        <p>FSSAI no. <asp:TextBox ID="txtfssaino" runat="server" /></p>
        <p>Aadhar no. <asp:TextBox ID="txtaadhar" runat="server" />
            Aadhar <ajaxToolkit:AjaxFileUpload ID="upaadhar" runat="server" OnUploadComplete="aadharupload" /></p>
        <p>PAN no. <asp:TextBox ID="txtpan" runat="server" />
            PAN <ajaxToolkit:AjaxFileUpload ID="uppan" runat="server" OnUploadComplete="panupload" /></p>
        <p>Driving licence no. <asp:TextBox ID="txtdl" runat="server" />
            Driving licence <ajaxToolkit:AjaxFileUpload ID="updl" runat="server" OnUploadComplete="dlupload" /></p>
        <p>Account name <asp:TextBox ID="txtaccna" runat="server" /></p>
        <p>Account no. <asp:TextBox ID="txtaccno" runat="server" /></p>
        <p>IFSC <asp:TextBox ID="txtifsc" runat="server" /></p>
        <p>Pincode <asp:DropDownList ID="drppincode" runat="server" /></p>
        <p>Address <asp:TextBox ID="txtadd" runat="server" TextMode="MultiLine" /></p>
        <p>Passcode <asp:TextBox ID="txtpasscode" runat="server" /></p>
        <p>Commission type
            <asp:DropDownList ID="drpcomtype" runat="server">
                <asp:ListItem>Percentage</asp:ListItem>
                <asp:ListItem>Flat</asp:ListItem>
            </asp:DropDownList>
            Commission <asp:TextBox ID="txtcommission" runat="server" Text="0" />
        </p>
        <p>
            <asp:Button ID="Button2" runat="server" Text="Save" OnClick="btsave" />
            <asp:Button ID="Button3" runat="server" Text="Update" OnClick="btupdate" Visible="false" />
            <asp:Button ID="Button4" runat="server" Text="Delete" OnClick="btdelete" Visible="false" />
        </p>
    </div>

    <div id="divotpmodal" runat="server">
        <h3>Confirm the mobile</h3>
        <div id="otp" runat="server">
            OTP sent by WhatsApp <asp:TextBox ID="txtotp" runat="server" MaxLength="4" />
            <asp:TextBox ID="txtotvcbcp" runat="server" Visible="false" />
            <asp:TextBox ID="TextBox2" runat="server" Visible="false" />
        </div>
        <asp:Button ID="Button5" runat="server" Text="Confirm" OnClick="Button5_Click" />
    </div>
</asp:Content>
