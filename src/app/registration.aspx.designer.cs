namespace Cosmetics.app
{
    public partial class registration
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox txtfname;
        protected global::System.Web.UI.WebControls.TextBox txtlname;
        protected global::System.Web.UI.WebControls.DropDownList drpgender;
        protected global::System.Web.UI.WebControls.TextBox txtmob;
        protected global::System.Web.UI.WebControls.TextBox txtdob;
        protected global::System.Web.UI.WebControls.DropDownList drpagegroup;
        protected global::System.Web.UI.WebControls.DropDownList drpbloodgroup;
        protected global::System.Web.UI.WebControls.TextBox txtmail;
        protected global::System.Web.UI.WebControls.TextBox txtpass;
        protected global::System.Web.UI.WebControls.TextBox txtpin;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dibbal;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.TextBox txtadd;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.HiddenField hfbal;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divmapmodal;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dvMap;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.HiddenField hflang;
        protected global::System.Web.UI.WebControls.HiddenField hflong;
    }
}
