namespace Cosmetics.admin
{
    public partial class alluser
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divhead;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacpackages;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divform;
        protected global::System.Web.UI.WebControls.DropDownList drpusertype;
        protected global::System.Web.UI.WebControls.TextBox txtfname;
        protected global::System.Web.UI.WebControls.TextBox txtlname;
        protected global::System.Web.UI.WebControls.TextBox txtmob;
        protected global::System.Web.UI.WebControls.TextBox txtdob;
        protected global::System.Web.UI.WebControls.DropDownList drpgender;
        protected global::System.Web.UI.WebControls.DropDownList drpagegroup;
        protected global::System.Web.UI.WebControls.DropDownList drpbloodgroup;
        protected global::System.Web.UI.WebControls.DropDownList drpuserstatus;
        protected global::System.Web.UI.WebControls.TextBox txtmail;
        protected global::System.Web.UI.WebControls.TextBox txtpass;
        protected global::System.Web.UI.WebControls.DropDownList drppincode;
        protected global::System.Web.UI.WebControls.TextBox txtadd;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Button Button3;
        protected global::System.Web.UI.WebControls.Button Button4;
        protected global::System.Web.UI.WebControls.Image imgphoto;
        protected global::AjaxControlToolkit.AjaxFileUpload AjaxFileUpload1;
    }
}
