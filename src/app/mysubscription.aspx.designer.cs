namespace Cosmetics.app
{
    public partial class mysubscription
    {
        protected global::System.Web.UI.WebControls.ListView lvacmysubscription;
    }
}
