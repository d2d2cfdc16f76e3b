namespace Cosmetics.app
{
    public partial class ClinicList
    {
        protected global::System.Web.UI.WebControls.TextBox txtpincode;
        protected global::System.Web.UI.WebControls.Button btnsearch;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvClinics;
    }
}
