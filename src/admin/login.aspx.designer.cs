namespace Cosmetics.admin
{
    public partial class login
    {
        protected global::System.Web.UI.WebControls.TextBox txtmail;
        protected global::System.Web.UI.WebControls.TextBox txtpass;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
