namespace Cosmetics.app
{
    public partial class subspay
    {
        protected global::System.Web.UI.WebControls.Label lblpackagena;

        protected global::System.Web.UI.WebControls.Label lblamount;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
