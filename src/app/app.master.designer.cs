namespace Cosmetics.app
{
    public partial class app
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected global::System.Web.UI.WebControls.Image imgpic;
        protected global::System.Web.UI.WebControls.Label lblname;
        protected global::System.Web.UI.WebControls.Label lblmob;
        protected global::System.Web.UI.WebControls.Label lblbloodgp;
        protected global::System.Web.UI.WebControls.Label lbltotservices;
        protected global::System.Web.UI.WebControls.Label lbltotsubs;
        protected global::System.Web.UI.WebControls.Label lblmyservices;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dibmodal;
        protected global::System.Web.UI.WebControls.Label lblservicena;
        protected global::System.Web.UI.WebControls.Label lblamount;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
