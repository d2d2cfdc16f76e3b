namespace Cosmetics.app
{
    public partial class testbookingpage
    {
        protected global::System.Web.UI.WebControls.Label lbllabname;

        protected global::System.Web.UI.WebControls.Label lbladdress;

        protected global::System.Web.UI.WebControls.Label lblclinicdescription;

        protected global::System.Web.UI.WebControls.TextBox txtsearchname;

        protected global::System.Web.UI.WebControls.Button btnsearchname;

        protected global::System.Web.UI.WebControls.TextBox txtsearchshort;

        protected global::System.Web.UI.WebControls.Button btnsearch;

        protected global::System.Web.UI.WebControls.ListView lvacservice;
    }
}
