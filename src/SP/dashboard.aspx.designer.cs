namespace Cosmetics.SP
{
    public partial class dashboard
    {
        protected global::System.Web.UI.WebControls.Label lbltotdelivered;
        protected global::System.Web.UI.WebControls.Label lblrunning;
        protected global::System.Web.UI.WebControls.ListView lvactask;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divpassmodal;
        protected global::System.Web.UI.WebControls.TextBox txtpasscode;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
