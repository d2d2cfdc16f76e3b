namespace Cosmetics.SP
{
    public partial class tasks
    {
        protected global::System.Web.UI.WebControls.ListView lvactask;
    }
}
