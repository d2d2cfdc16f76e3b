namespace Cosmetics.admin
{
    public partial class addpincode
    {
        protected global::System.Web.UI.WebControls.TextBox txtpin;

        protected global::System.Web.UI.WebControls.DropDownList drpstatus;

        protected global::System.Web.UI.WebControls.TextBox txtremark;

        protected global::System.Web.UI.WebControls.Button Button2;

        protected global::System.Web.UI.WebControls.Button Button3;

        protected global::System.Web.UI.WebControls.Button Button4;

        protected global::System.Web.UI.WebControls.ListView lvacpin;
    }
}
