namespace Cosmetics.app
{
    public partial class testdetail
    {
        protected global::System.Web.UI.WebControls.Label lbltestname;

        protected global::System.Web.UI.WebControls.Label lblprice;

        protected global::System.Web.UI.WebControls.Label lbltestsdescription;

        protected global::System.Web.UI.WebControls.HiddenField hfclinicid;

        protected global::System.Web.UI.WebControls.HiddenField hfwhatsappnumber;
    }
}
