namespace Cosmetics.SP
{
    public partial class sp
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::System.Web.UI.WebControls.Label lblspname;
        protected global::System.Web.UI.WebControls.Label lblspmob;
        protected global::System.Web.UI.WebControls.Label lbltottask;
        protected global::System.Web.UI.WebControls.Label lblcomptask;
        protected global::System.Web.UI.WebControls.Label lblrunning;
    }
}
