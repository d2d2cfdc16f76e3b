namespace Cosmetics.app
{
    public partial class servicedetails
    {
        protected global::System.Web.UI.WebControls.Label lblservicename;
        protected global::System.Web.UI.WebControls.Label lblprice;
        protected global::System.Web.UI.WebControls.Label lbldetails;
        protected global::System.Web.UI.WebControls.Button btbook;
        protected global::System.Web.UI.WebControls.Button btsubs;
    }
}
