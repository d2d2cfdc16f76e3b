namespace Cosmetics.admin
{
    public partial class servicetosp
    {
        protected global::System.Web.UI.WebControls.DropDownList drpsp;

        protected global::System.Web.UI.WebControls.DropDownList drpservice;

        protected global::System.Web.UI.WebControls.DropDownList drpstatus;

        protected global::System.Web.UI.WebControls.Label lblcurrdate;

        protected global::System.Web.UI.WebControls.TextBox txtremark;

        protected global::System.Web.UI.WebControls.Button Button2;

        protected global::System.Web.UI.WebControls.Button Button3;

        protected global::System.Web.UI.WebControls.Button Button4;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;

        protected global::System.Web.UI.WebControls.ListView lvacstosp;
    }
}
