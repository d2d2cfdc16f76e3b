namespace Cosmetics.SP
{
    public partial class login
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtmob;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
