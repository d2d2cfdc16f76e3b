namespace Cosmetics.SP
{
    public partial class taskdetails
    {
        protected global::System.Web.UI.WebControls.Label lblpackagena;
        protected global::System.Web.UI.WebControls.Label lbluname;
        protected global::System.Web.UI.WebControls.Label lblmob;
        protected global::System.Web.UI.WebControls.Label lblusarname;
        protected global::System.Web.UI.WebControls.Label lblcontact;
        protected global::System.Web.UI.WebControls.Label lblbookfor;
        protected global::System.Web.UI.WebControls.Label lblpin;
        protected global::System.Web.UI.WebControls.Label lbladd;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Label lbltaskdesc;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divstarttask;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divcllordirection;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl btdirection;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divcomordel;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl btcomplete;
        protected global::System.Web.UI.WebControls.Button Button4;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl btdelivered;
        protected global::System.Web.UI.WebControls.Button Button5;
    }
}
