namespace Cosmetics.admin
{
    public partial class payments
    {
        protected global::System.Web.UI.WebControls.ListView lvacpackages;
    }
}
