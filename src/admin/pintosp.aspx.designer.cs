namespace Cosmetics.admin
{
    public partial class pintosp
    {
        protected global::System.Web.UI.WebControls.DropDownList drpsp;
        protected global::System.Web.UI.WebControls.DropDownList drppincode;
        protected global::System.Web.UI.WebControls.TextBox txtremark;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Button Button4;
        protected global::System.Web.UI.WebControls.HiddenField hfspid;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacpin;
    }
}
