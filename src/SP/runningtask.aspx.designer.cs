namespace Cosmetics.SP
{
    public partial class runningtask
    {
        protected global::System.Web.UI.WebControls.ListView lvacrunningtask;
    }
}
