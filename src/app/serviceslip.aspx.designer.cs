namespace Cosmetics.app
{
    public partial class serviceslip
    {
        protected global::System.Web.UI.WebControls.Label lblstatus;
        protected global::System.Web.UI.WebControls.Label lblpackagename;
        protected global::System.Web.UI.WebControls.Label lblusername;
        protected global::System.Web.UI.WebControls.Label lblmob;
        protected global::System.Web.UI.WebControls.Label lblbookdate;
        protected global::System.Web.UI.WebControls.Label lblbookfor;
        protected global::System.Web.UI.WebControls.Label lbladd;
        protected global::System.Web.UI.WebControls.Label lblpin;
    }
}
