namespace Cosmetics.app
{
    public partial class myservices
    {
        protected global::System.Web.UI.WebControls.ListView lvacmyservice;
    }
}
