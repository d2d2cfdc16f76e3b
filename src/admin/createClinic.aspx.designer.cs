namespace Cosmetics.admin
{
    public partial class createClinic
    {
        protected global::System.Web.UI.WebControls.TextBox txtClinicName;
        protected global::System.Web.UI.WebControls.TextBox txtPincode;
        protected global::System.Web.UI.WebControls.TextBox txtClinicAddress;
        protected global::System.Web.UI.WebControls.TextBox txtClinicDescription;
        protected global::System.Web.UI.WebControls.TextBox txtCity;
        protected global::System.Web.UI.WebControls.TextBox txtDistrict;
        protected global::System.Web.UI.WebControls.TextBox txtState;
        protected global::System.Web.UI.WebControls.TextBox txtCountry;
        protected global::System.Web.UI.WebControls.TextBox txtPhoneNumber;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtOwnerName;
        protected global::System.Web.UI.WebControls.TextBox txtOwnerNumber;
        protected global::System.Web.UI.WebControls.TextBox txtWhatsapp;
        protected global::System.Web.UI.WebControls.TextBox txtRegistrationDate;
        protected global::System.Web.UI.WebControls.CheckBox chkNABL;
        protected global::System.Web.UI.WebControls.TextBox txtNABLNumber;
        protected global::System.Web.UI.WebControls.TextBox txtRegNumber;
        protected global::System.Web.UI.WebControls.DropDownList ddstatus;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnupdtdate;
    }
}
