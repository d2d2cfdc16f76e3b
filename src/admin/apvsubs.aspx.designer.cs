namespace Cosmetics.admin
{
    public partial class apvsubs
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacpackages;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmodal;
        protected global::System.Web.UI.WebControls.Label lblusername;
        protected global::System.Web.UI.WebControls.Label lblusermob;
        protected global::System.Web.UI.WebControls.Label lblpackage;
        protected global::System.Web.UI.WebControls.Label lblamount;
        protected global::System.Web.UI.WebControls.Label lblduration;
        protected global::System.Web.UI.WebControls.Label lblstatus;
        protected global::System.Web.UI.WebControls.Label lblstdate;
        protected global::System.Web.UI.WebControls.Label lblexpdate;
        protected global::System.Web.UI.WebControls.Label lblpaytype;
        protected global::System.Web.UI.WebControls.Label lbldboy;
        protected global::System.Web.UI.WebControls.Label lbldboymob;
        protected global::System.Web.UI.WebControls.Label lblamtstatus;
    }
}
