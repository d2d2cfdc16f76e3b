namespace Cosmetics.app
{
    public partial class subscription
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divsubs;
        protected global::System.Web.UI.WebControls.DropDownList drppackage;
        protected global::System.Web.UI.WebControls.DropDownList drpduration;
        protected global::System.Web.UI.WebControls.TextBox txtamount;
        protected global::System.Web.UI.WebControls.TextBox txtmail;
        protected global::System.Web.UI.WebControls.TextBox txtremark;
        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
