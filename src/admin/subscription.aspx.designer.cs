namespace Cosmetics.admin
{
    public partial class subscription
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.HiddenField hfdboymob;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacpackages;
        protected global::System.Web.UI.WebControls.HiddenField hfcool;
        protected global::System.Web.UI.WebControls.HiddenField hfpackageid;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmodal;
        protected global::System.Web.UI.WebControls.DropDownList drpuser;
        protected global::System.Web.UI.WebControls.DropDownList drppackage;
        protected global::System.Web.UI.WebControls.DropDownList drpduration;
        protected global::System.Web.UI.WebControls.TextBox txtmail;
        protected global::System.Web.UI.WebControls.TextBox txtmob;
        protected global::System.Web.UI.WebControls.TextBox txtamount;
        protected global::System.Web.UI.WebControls.TextBox txtremark;
        protected global::System.Web.UI.WebControls.HiddenField hfpackid;
        protected global::System.Web.UI.WebControls.HiddenField hfuid;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Button Button4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divapv;
        protected global::System.Web.UI.WebControls.TextBox txtpackage;
        protected global::System.Web.UI.WebControls.TextBox txtuser;
        protected global::System.Web.UI.WebControls.TextBox txtusermob;
        protected global::System.Web.UI.WebControls.TextBox txtduration;
        protected global::System.Web.UI.WebControls.TextBox txtamt;
        protected global::System.Web.UI.WebControls.TextBox txtdboy;
        protected global::System.Web.UI.WebControls.TextBox txtdboymob;
        protected global::System.Web.UI.WebControls.DropDownList drpstatus;
        protected global::System.Web.UI.WebControls.TextBox txtrmk;
        protected global::System.Web.UI.WebControls.Button Button5;
    }
}
