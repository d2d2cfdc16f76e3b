namespace Cosmetics.admin
{
    public partial class AllClinic
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divdw;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.TextBox txtsearchname;
        protected global::System.Web.UI.WebControls.Button btnsearch;
        protected global::System.Web.UI.WebControls.Button btnaddingnewitem;
        protected global::System.Web.UI.WebControls.ListView lvClinic;
    }
}
