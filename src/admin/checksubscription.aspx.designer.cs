namespace Cosmetics.admin
{
    public partial class checksubscription
    {
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
