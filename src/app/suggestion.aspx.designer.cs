namespace Cosmetics.app
{
    public partial class suggestion
    {
        protected global::System.Web.UI.WebControls.TextBox txtdesc;
    }
}
