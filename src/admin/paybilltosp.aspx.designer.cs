namespace Cosmetics.admin
{
    public partial class paybilltosp
    {
        protected global::System.Web.UI.WebControls.Label lblsericena;
        protected global::System.Web.UI.WebControls.Label lblspna;
        protected global::System.Web.UI.WebControls.Label lblamount;
        protected global::System.Web.UI.WebControls.TextBox txttransid;
        protected global::System.Web.UI.WebControls.TextBox txtremark;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.HiddenField hfspid;
        protected global::System.Web.UI.WebControls.Label lbltotamount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacbill;
        protected global::System.Web.UI.WebControls.ListView lvacpaydone;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
        protected global::System.Web.UI.WebControls.ListView lvacnexttopay;
    }
}
