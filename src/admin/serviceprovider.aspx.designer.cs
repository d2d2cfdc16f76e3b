namespace Cosmetics.admin
{
    public partial class serviceprovider
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divhead;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacsp;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divform;
        protected global::System.Web.UI.WebControls.DropDownList drpbusinesscato;
        protected global::System.Web.UI.WebControls.HiddenField hfcatoid;
        protected global::System.Web.UI.WebControls.DropDownList drpuserstatus;
        protected global::System.Web.UI.WebControls.TextBox txtproviderna;
        protected global::System.Web.UI.WebControls.TextBox txtmob;
        protected global::System.Web.UI.WebControls.TextBox txtmail;
        protected global::System.Web.UI.WebControls.TextBox txttradeno;
        protected global::System.Web.UI.WebControls.TextBox txtfssaino;
        protected global::System.Web.UI.WebControls.TextBox txtaadhar;
        protected global::System.Web.UI.WebControls.TextBox txtpan;
        protected global::System.Web.UI.WebControls.TextBox txtdl;
        protected global::System.Web.UI.WebControls.TextBox txtaccna;
        protected global::System.Web.UI.WebControls.TextBox txtaccno;
        protected global::System.Web.UI.WebControls.TextBox txtifsc;
        protected global::System.Web.UI.WebControls.DropDownList drppincode;
        protected global::System.Web.UI.WebControls.TextBox txtadd;
        protected global::System.Web.UI.WebControls.TextBox txtpasscode;
        protected global::System.Web.UI.WebControls.DropDownList drpcomtype;
        protected global::System.Web.UI.WebControls.TextBox txtcommission;
        protected global::AjaxControlToolkit.AjaxFileUpload upaadhar;
        protected global::AjaxControlToolkit.AjaxFileUpload uppan;
        protected global::AjaxControlToolkit.AjaxFileUpload updl;
        protected global::AjaxControlToolkit.AjaxFileUpload uptl;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Button Button4;
        protected global::System.Web.UI.WebControls.Image imgphoto;
        protected global::AjaxControlToolkit.AjaxFileUpload upprovider;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divotpmodal;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl otp;
        protected global::System.Web.UI.WebControls.TextBox txtotvcbcp;
        protected global::System.Web.UI.WebControls.TextBox txtotp;
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        protected global::System.Web.UI.WebControls.Button Button5;
    }
}
