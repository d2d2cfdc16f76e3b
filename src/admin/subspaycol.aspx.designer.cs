namespace Cosmetics.admin
{
    public partial class subspaycol
    {
        protected global::System.Web.UI.WebControls.HiddenField hfdboymob;
        protected global::System.Web.UI.WebControls.TextBox txtdboy;
        protected global::System.Web.UI.WebControls.TextBox txtdboymob;
        protected global::System.Web.UI.WebControls.TextBox txtpackage;
        protected global::System.Web.UI.WebControls.TextBox txtamount;
        protected global::System.Web.UI.WebControls.TextBox txtremark;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.HiddenField hfspid;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvaccashcollect;
    }
}
