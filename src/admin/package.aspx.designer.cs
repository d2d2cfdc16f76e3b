namespace Cosmetics.admin
{
    public partial class package
    {
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacpackages;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmodal;
        protected global::System.Web.UI.WebControls.TextBox txtpackagename;
        protected global::System.Web.UI.WebControls.TextBox txtamount;
        protected global::System.Web.UI.WebControls.DropDownList drpstatus;
        protected global::FreeTextBoxControls.FreeTextBox txtdesc;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Button Button4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divservicemodal;
        protected global::System.Web.UI.WebControls.Label lblpackage;
        protected global::System.Web.UI.WebControls.DropDownList drpservice;
        protected global::System.Web.UI.WebControls.TextBox txtremark;
        protected global::System.Web.UI.WebControls.ListView lvacptos;
        protected global::System.Web.UI.WebControls.Button btnsave;
        protected global::System.Web.UI.WebControls.Button btnupd;
        protected global::System.Web.UI.WebControls.Button btndel;
    }
}
