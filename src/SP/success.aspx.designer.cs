namespace Cosmetics.SP
{
    public partial class success
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmodal;
        protected global::System.Web.UI.WebControls.TextBox txtamount;
        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
