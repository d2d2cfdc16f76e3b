namespace Cosmetics.SP
{
    public partial class completedtask
    {
        protected global::System.Web.UI.WebControls.ListView lvactask;
    }
}
