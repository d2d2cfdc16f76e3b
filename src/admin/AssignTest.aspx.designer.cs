namespace Cosmetics.admin
{
    public partial class AssignTest
    {
        protected global::System.Web.UI.WebControls.DropDownList ddloadclinic;
        protected global::System.Web.UI.WebControls.TextBox txttest;
        protected global::System.Web.UI.WebControls.TextBox txttestprice;
        protected global::System.Web.UI.WebControls.TextBox txtofferprice;
        protected global::System.Web.UI.WebControls.TextBox txttestdescription;
        protected global::System.Web.UI.WebControls.TextBox txttestshortname;
        protected global::System.Web.UI.WebControls.DropDownList ddstatus;
        protected global::System.Web.UI.WebControls.Button btnupdate;
        protected global::System.Web.UI.WebControls.Button btnsuccess;
        protected global::System.Web.UI.WebControls.TextBox txtsearchtest;
        protected global::System.Web.UI.WebControls.Button btnsearch;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlistview;
        protected global::System.Web.UI.WebControls.ListView lvacuserbill;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divdw;
        protected global::System.Web.UI.WebControls.Button btnCancel;
        protected global::System.Web.UI.WebControls.Button btnDelete;
    }
}
