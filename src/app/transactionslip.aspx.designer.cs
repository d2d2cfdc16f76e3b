namespace Cosmetics.app
{
    public partial class transactionslip
    {
        protected global::System.Web.UI.WebControls.Label lblpackagename;

        protected global::System.Web.UI.WebControls.Label lblusername;

        protected global::System.Web.UI.WebControls.Label lblmob;

        protected global::System.Web.UI.WebControls.Label lbltrandate;

        protected global::System.Web.UI.WebControls.Label lblamount;
    }
}
