namespace Cosmetics.app
{
    public partial class yourtransaction
    {
        protected global::System.Web.UI.WebControls.ListView lvactransaction;
    }
}
