namespace Cosmetics.admin
{
    public partial class admin
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divsmsg;

        protected global::System.Web.UI.WebControls.Label lblsmsg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divemsg;

        protected global::System.Web.UI.WebControls.Label lblemsg;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
