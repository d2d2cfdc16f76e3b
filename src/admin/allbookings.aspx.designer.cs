namespace Cosmetics.admin
{
    public partial class allbookings
    {
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacpackages;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmodal;
        protected global::System.Web.UI.WebControls.DropDownList drpuser;
        protected global::System.Web.UI.WebControls.DropDownList drppackage;
        protected global::System.Web.UI.WebControls.DropDownList drpservice;
        protected global::System.Web.UI.WebControls.TextBox txtmob;
        protected global::System.Web.UI.WebControls.TextBox txtmail;
        protected global::System.Web.UI.WebControls.TextBox txtdate;
        protected global::System.Web.UI.WebControls.TextBox txtpin;
        protected global::System.Web.UI.WebControls.TextBox txtadd;
        protected global::System.Web.UI.WebControls.HiddenField hfuid;
        protected global::System.Web.UI.WebControls.HiddenField hfpacid;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Button Button4;
        protected global::System.Web.UI.WebControls.HiddenField hfcurrmonth;
    }
}
