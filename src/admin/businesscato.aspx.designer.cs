namespace Cosmetics.admin
{
    public partial class businesscato
    {
        protected global::System.Web.UI.WebControls.TextBox txtcato;
        protected global::System.Web.UI.WebControls.DropDownList drpstatus;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Button Button4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacpin;
    }
}
