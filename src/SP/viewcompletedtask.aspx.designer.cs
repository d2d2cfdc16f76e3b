namespace Cosmetics.SP
{
    public partial class viewcompletedtask
    {
        protected global::System.Web.UI.WebControls.Label lblstatus;
        protected global::System.Web.UI.WebControls.Label lbluserna;
        protected global::System.Web.UI.WebControls.Label lblmob;
        protected global::System.Web.UI.WebControls.Label lbltaskna;
        protected global::System.Web.UI.WebControls.Label lblpin;
        protected global::System.Web.UI.WebControls.Label lbladd;
    }
}
