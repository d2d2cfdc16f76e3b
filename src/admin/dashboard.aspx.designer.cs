namespace Cosmetics.admin
{
    public partial class dashboard
    {
        protected global::System.Web.UI.WebControls.Label lbltotpackages;
        protected global::System.Web.UI.WebControls.Label lbltotbookings;
        protected global::System.Web.UI.WebControls.Label lbltotsubs;
        protected global::System.Web.UI.WebControls.Label lbltotuser;
        protected global::System.Web.UI.WebControls.Label lbltotsp;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacpackages;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
        protected global::System.Web.UI.WebControls.ListView lvacbook;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div2;
        protected global::System.Web.UI.WebControls.ListView lvacsubs;
        protected global::System.Web.UI.WebControls.ListView lvacpayment;
    }
}
