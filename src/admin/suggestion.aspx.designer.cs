namespace Cosmetics.admin
{
    public partial class suggestion
    {
        protected global::System.Web.UI.WebControls.DropDownList drpsearch;
        protected global::System.Web.UI.WebControls.ListView lvacsugg;
        protected global::System.Web.UI.WebControls.TextBox txtshow;
        protected global::System.Web.UI.WebControls.DropDownList drpstatus;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
