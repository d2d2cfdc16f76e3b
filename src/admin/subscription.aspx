<%@ Page Title="Subscriptions" Language="C#" MasterPageFile="~/admin/admin.master" AutoEventWireup="true" CodeBehind="subscription.aspx.cs" Inherits="Cosmetics.admin.subscription" %>

<asp:Content ID="Content1" ContentPlaceHolderID="head" runat="server">
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePageMethods="true" />
    <h2>Subscriptions</h2>
    <asp:Button ID="Button1" runat="server" Text="Add Subscription" OnClick="btaddpackage" />
    <asp:HiddenField ID="hfdboymob" runat="server" />
    <asp:HiddenField ID="hfcool" runat="server" />
    <asp:HiddenField ID="hfpackageid" runat="server" />

    <div id="divlistview" runat="server">
        <asp:ListView ID="lvacpackages" runat="server" OnPagePropertiesChanging="opc1">
            <LayoutTemplate>
                <table border="1">
                    <tr>
                        <th>Id</th><th>User</th><th>Mobile</th><th>Package</th><th>Months</th>
                        <th>Amount</th><th>Status</th><th></th>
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
                    <td><%# Eval("subscriptionid") %></td>
                    <td><%# Eval("username") %></td>
                    <td><%# Eval("mob") %></td>
                    <td><%# Eval("packagename") %></td>
                    <td><%# Eval("duration") %></td>
                    <td><%# Eval("amount") %></td>
                    <td><%# Eval("substatus") %></td>
                    <td>
                        <a href='subscription.aspx?exe=apv&subscriptionid=<%# Eval("subscriptionid") %>&userid=<%# Eval("userid") %>'>Approve</a>
                        <a href='subscription.aspx?exe=edit&subscriptionid=<%# Eval("subscriptionid") %>&userid=<%# Eval("userid") %>'>Edit</a>
                        <a href='subscription.aspx?exe=delete&subscriptionid=<%# Eval("subscriptionid") %>&userid=<%# Eval("userid") %>'>Delete</a>
                    </td>
                </tr>
            </ItemTemplate>
            <EmptyDataTemplate>
                <p>No pending subscriptions.</p>
            </EmptyDataTemplate>
        </asp:ListView>
    </div>

    <div id="divmodal" runat="server" visible="false">
        <h3>Subscription</h3>
        <p>User <asp:DropDownList ID="drpuser" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpuser_SelectedIndexChanged" /></p>
        <p>Package <asp:DropDownList ID="drppackage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drppackage_SelectedIndexChanged" /></p>
        <p>Duration
            <asp:DropDownList ID="drpduration" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpduration_SelectedIndexChanged">
                <asp:ListItem Value="0">Select Duration</asp:ListItem>
                <asp:ListItem Value="1">1 Month</asp:ListItem>
                <asp:ListItem Value="2">2 Months</asp:ListItem>
                <asp:ListItem Value="3">3 Months</asp:ListItem>
                <asp:ListItem Value="4">4 Months</asp:ListItem>
                <asp:ListItem Value="5">5 Months</asp:ListItem>
                <asp:ListItem Value="6">6 Months</asp:ListItem>
                <asp:ListItem Value="7">7 Months</asp:ListItem>
                <asp:ListItem Value="8">8 Months</asp:ListItem>
                <asp:ListItem Value="9">9 Months</asp:ListItem>
                <asp:ListItem Value="10">10 Months</asp:ListItem>
                <asp:ListItem Value="11">11 Months</asp:ListItem>
                <asp:ListItem Value="12">12 Months</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>Mail <asp:TextBox ID="txtmail" runat="server" /></p>
        <p>Mobile <asp:TextBox ID="txtmob" runat="server" /></p>
        <p>Amount <asp:TextBox ID="txtamount" runat="server" /></p>
        <p>Remark <asp:TextBox ID="txtremark" runat="server" /></p>
        <asp:HiddenField ID="hfpackid" runat="server" />
        <asp:HiddenField ID="hfuid" runat="server" />
        <asp:Button ID="Button2" runat="server" Text="Save" OnClick="btsave" />
        <asp:Button ID="Button3" runat="server" Text="Update" OnClick="btupdate" Visible="false" />
        <asp:Button ID="Button4" runat="server" Text="Delete" OnClick="btdelete" Visible="false" />
        <a href="subscription.aspx?exe=close">Close</a>
    </div>

    <div id="divapv" runat="server" visible="false">
        <h3>Approve Subscription</h3>
        <p>Package <asp:TextBox ID="txtpackage" runat="server" ReadOnly="true" /></p>
        <p>User <asp:TextBox ID="txtuser" runat="server" ReadOnly="true" /></p>
        <p>Mobile <asp:TextBox ID="txtusermob" runat="server" ReadOnly="true" /></p>
        <p>Months <asp:TextBox ID="txtduration" runat="server" ReadOnly="true" /></p>
        <p>Amount <asp:TextBox ID="txtamt" runat="server" ReadOnly="true" /></p>
        <p>Delivery Person
            <asp:TextBox ID="txtdboy" runat="server" AutoPostBack="true" OnTextChanged="txtdboy_TextChanged" autocomplete="off" onkeyup="dboyfind(this)" />
        </p>
        <ul id="dboylist"></ul>
        <p>Delivery Person Mobile <asp:TextBox ID="txtdboymob" runat="server" ReadOnly="true" /></p>
        <p>Status
            <asp:DropDownList ID="drpstatus" runat="server">
                <asp:ListItem Value="0">Select Status</asp:ListItem>
                <asp:ListItem Value="Approved">Approved</asp:ListItem>
            </asp:DropDownList>
        </p>
        <p>Remark <asp:TextBox ID="txtrmk" runat="server" /></p>
        <asp:Button ID="Button5" runat="server" Text="Approve" OnClick="Button5_Click" Visible="false" />
        <a href="subscription.aspx">Close</a>
    </div>

    <script type="text/javascript">
        // Offers delivery persons from the page method getdboy ("Name (mobile)-mobile");
        // choosing one puts its mobile into hfdboymob and posts the box back.
        function dboyfind(box) {
            var list = document.getElementById('dboylist');
            if (box.value.length < 1) { list.innerHTML = ''; return; }
            PageMethods.getdboy(box.value, function (names) {
                list.innerHTML = '';
                for (var n = 0; n < names.length; n++) {
                    var s = names[n], cut = s.lastIndexOf('-');
                    var li = document.createElement('li');
                    li.textContent = s.substring(0, cut);
                    li.setAttribute('data-mob', s.substring(cut + 1));
                    li.onmousedown = function (ev) {
                        ev.preventDefault();
                        box.value = this.textContent;
                        document.getElementById('<%= hfdboymob.ClientID %>').value = this.getAttribute('data-mob');
                        __doPostBack(box.name, '');
                    };
                    list.appendChild(li);
                }
            });
        }
    </script>
</asp:Content>
