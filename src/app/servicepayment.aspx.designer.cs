namespace Cosmetics.app
{
    public partial class servicepayment
    {
        protected global::System.Web.UI.WebControls.Label lblservicena;
        protected global::System.Web.UI.WebControls.Label lblbookfor;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
