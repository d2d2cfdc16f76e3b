namespace Cosmetics.admin
{
    public partial class paybilltoadmin
    {
        protected global::System.Web.UI.WebControls.Label lblcom;
        protected global::System.Web.UI.WebControls.Label lblpackage;
        protected global::System.Web.UI.WebControls.Label lblusername;
        protected global::System.Web.UI.WebControls.Label lblmob;
        protected global::System.Web.UI.WebControls.Label lblamount;
        protected global::System.Web.UI.WebControls.Label lbldelidate;
        protected global::System.Web.UI.WebControls.TextBox txttransid;
        protected global::System.Web.UI.WebControls.TextBox txtremark;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Label lbltotcolamount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacuserbill;
    }
}
