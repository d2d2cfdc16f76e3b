namespace Cosmetics.app
{
    public partial class ourservices
    {
        protected global::System.Web.UI.WebControls.ListView lvacservice;
    }
}
