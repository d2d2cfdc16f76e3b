namespace Cosmetics.app
{
    public partial class dashboard
    {
        protected global::System.Web.UI.WebControls.HiddenField hfmob;
        protected global::System.Web.UI.WebControls.HiddenField hfpin;
        protected global::System.Web.UI.WebControls.LinkButton btnbooking;
        protected global::System.Web.UI.WebControls.LinkButton btnmedicinestores;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
        protected global::System.Web.UI.WebControls.ListView lvacservice;
        protected global::System.Web.UI.WebControls.Label lblservices;
        protected global::System.Web.UI.WebControls.Label lblsubs;
        protected global::System.Web.UI.WebControls.ListView lvacmyservice;
        protected global::System.Web.UI.WebControls.ListView lvacmysubscription;
        protected global::System.Web.UI.WebControls.ListView lvactransaction;
    }
}
