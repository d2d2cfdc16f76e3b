namespace Cosmetics.app
{
    public partial class booking
    {
        protected global::System.Web.UI.WebControls.DropDownList drppackage;
        protected global::System.Web.UI.WebControls.DropDownList drpservice;
        protected global::System.Web.UI.WebControls.TextBox txtmob;
        protected global::System.Web.UI.WebControls.TextBox txtmail;
        protected global::System.Web.UI.WebControls.TextBox txtdate;
        protected global::System.Web.UI.WebControls.TextBox txtpin;
        protected global::System.Web.UI.WebControls.TextBox txtadd;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
