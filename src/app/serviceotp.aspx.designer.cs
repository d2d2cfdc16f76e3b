namespace Cosmetics.app
{
    public partial class serviceotp
    {
        protected global::System.Web.UI.WebControls.Label lblmobshow;
        protected global::System.Web.UI.WebControls.TextBox txtotp;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.HiddenField hfuid;
    }
}
