namespace Cosmetics.SP
{
    public partial class error
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
