/*
 * Creates or edits a row of the clinic table. On the first GET with exe=edit and an id in the
 * query string, loadbyqs reads that row into the form and shows btnupdtdate in place of btnSubmit.
 * Both buttons send every form field to the ManageClinic procedure, with @exe naming the
 * operation; the update also sends @SL from the query string, which the postback URL keeps. After
 * a successful call the clinic name goes into Session["smsg"] and the browser is sent to
 * AllClinic.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Cosmetics.admin
{
    public partial class createClinic : System.Web.UI.Page
    {
        /// <summary>
        /// Only condb and loadbyqs use these fields; the button handlers declare their own cs, conn
        /// and cmd, which hide them.
        /// </summary>
        string cs;
        SqlConnection conn;
        SqlCommand cmd;
        SqlDataReader dr;
        /// <summary>
        /// Opens the shared conn from the "cs" connection string. Any exception is discarded and
        /// leaves conn unopened, so such a failure shows up at the ExecuteReader that follows in
        /// loadbyqs.
        /// </summary>
        private void condb()
        {
            try
            {
                cs = System.Configuration.ConfigurationManager.ConnectionStrings["cs"].ToString();
                conn = new SqlConnection(cs);
                conn.Open();
            }

            catch (Exception ex)
            {

            }

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.chkcookies();
            if (!IsPostBack)
            {
                // Runs only on the first GET, so a postback keeps the user's edits instead of
                // reloading the stored row.
                loadbyqs();
            }
        }
        /// <summary>
        /// Fills the form only in edit mode; with no matching row the fields stay empty but the
        /// update button is still shown, and with several rows the last one read wins.
        /// </summary>
        private void loadbyqs()
        {
            if (Request.QueryString["exe"] == "edit")
            {
                btnSubmit.Visible = false;
                btnupdtdate.Visible = true;
                condb();
                string query = "select * from clinic where sl=@id";
                cmd = new SqlCommand(query, conn);
                cmd.Parameters.AddWithValue("@id", Request.QueryString["id"] ?? "");
                dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    txtCity.Text = Convert.ToString(dr["City"]);
                    txtClinicAddress.Text = Convert.ToString(dr["ClinicAddress"]);
                    txtClinicDescription.Text = Convert.ToString(dr["ClinicDescription"]);
                    txtClinicName.Text = Convert.ToString(dr["ClinicName"]);
                    txtCountry.Text = Convert.ToString(dr["country"]);
                    txtDistrict.Text = Convert.ToString(dr["District"]);
                    txtEmail.Text = Convert.ToString(dr["Email"]);
                    // NABL is stored as the text of a bool: the handlers write
                    // chkNABL.Checked.ToString(), which is "True" or "False", and only an exact
                    // "True" checks the box here.
                    chkNABL.Checked = Convert.ToString(dr["NABL"]) == bool.TrueString;
                    txtNABLNumber.Text = Convert.ToString(dr["NABLNumber"]);
                    txtOwnerName.Text = Convert.ToString(dr["OwnerName"]);
                    txtOwnerNumber.Text = Convert.ToString(dr["OwnerNumber"]);
                    txtPhoneNumber.Text = Convert.ToString(dr["PhoneNumber"]);
                    txtPincode.Text = Convert.ToString(dr["Pincode"]);
                    // The column is shown as Convert.ToString renders it, and an update sends this
                    // same text back as @RegistrationDate.
                    txtRegistrationDate.Text = Convert.ToString(dr["RegistrationDate"]);
                    txtRegNumber.Text = Convert.ToString(dr["RegNumber"]);
                    txtState.Text = Convert.ToString(dr["state"]);
                    txtWhatsapp.Text = Convert.ToString(dr["Whatsapp"]);
                 
                    // Selected by value; a status that is not among the items gives IndexOf -1,
                    // which clears the selection. The handlers send ddstatus.Text, the selected
                    // value, so a saved status is selected again here.
                    ddstatus.SelectedIndex = ddstatus.Items.IndexOf(ddstatus.Items.FindByValue(Convert.ToString(dr["status"])));
                

               }
                dr.Close();
                conn.Close();
            }
          

        }
      
        /// <summary>
        /// The connection opens just before the call, and the using blocks dispose of it and the
        /// command even when ExecuteNonQuery throws; in that case the message and redirect below
        /// are skipped.
        /// </summary>
        protected void btnCreate_Click(object sender, EventArgs e)
        {


            string cs = System.Configuration.ConfigurationManager.ConnectionStrings["cs"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(cs))
            {
                using (SqlCommand cmd = new SqlCommand("ManageClinic", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@exe", "INSERT");
                    cmd.Parameters.AddWithValue("@ClinicName", txtClinicName.Text);
                    cmd.Parameters.AddWithValue("@ClinicDescription", txtClinicDescription.Text);
                    cmd.Parameters.AddWithValue("@Pincode", txtPincode.Text);
                    cmd.Parameters.AddWithValue("@ClinicAddress", txtClinicAddress.Text);
                    cmd.Parameters.AddWithValue("@City", txtCity.Text);
                    cmd.Parameters.AddWithValue("@District", txtDistrict.Text);
                    cmd.Parameters.AddWithValue("@State", txtState.Text);
                    cmd.Parameters.AddWithValue("@Country", txtCountry.Text);
                    cmd.Parameters.AddWithValue("@PhoneNumber", txtPhoneNumber.Text);
                    cmd.Parameters.AddWithValue("@Email", txtEmail.Text);
                    cmd.Parameters.AddWithValue("@OwnerName", txtOwnerName.Text);
                    cmd.Parameters.AddWithValue("@OwnerNumber", txtOwnerNumber.Text);
                    cmd.Parameters.AddWithValue("@Whatsapp", txtWhatsapp.Text);
                    cmd.Parameters.AddWithValue("@RegistrationDate", txtRegistrationDate.Text);
                    cmd.Parameters.AddWithValue("@NABL", chkNABL.Checked.ToString());
                    cmd.Parameters.AddWithValue("@NABLnumber", txtNABLNumber.Text);
                    cmd.Parameters.AddWithValue("@RegNumber", txtRegNumber.Text);
                    cmd.Parameters.AddWithValue("@Status", ddstatus.Text);

                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
            Session["smsg"] = " " + txtClinicName.Text + " ,  Clinic Succesfully Added ";
            Response.Redirect("AllClinic.aspx");
        }

        protected void btnupdtdate_Click(object sender, EventArgs e)
        {

            string cs = System.Configuration.ConfigurationManager.ConnectionStrings["cs"].ConnectionString;
            using (SqlConnection conn = new SqlConnection(cs))
            {
                using (SqlCommand cmd = new SqlCommand("ManageClinic", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@exe", "Update");
                    cmd.Parameters.AddWithValue("@ClinicName", txtClinicName.Text);
                    cmd.Parameters.AddWithValue("@ClinicDescription", txtClinicDescription.Text);
                    cmd.Parameters.AddWithValue("@SL", Request.QueryString["id"]);
                    cmd.Parameters.AddWithValue("@Pincode", txtPincode.Text);
                    cmd.Parameters.AddWithValue("@ClinicAddress", txtClinicAddress.Text);
                    cmd.Parameters.AddWithValue("@City", txtCity.Text);
                    cmd.Parameters.AddWithValue("@District", txtDistrict.Text);
                    cmd.Parameters.AddWithValue("@State", txtState.Text);
                    cmd.Parameters.AddWithValue("@Country", txtCountry.Text);
                    cmd.Parameters.AddWithValue("@PhoneNumber", txtPhoneNumber.Text);
                    cmd.Parameters.AddWithValue("@Email", txtEmail.Text);
                    cmd.Parameters.AddWithValue("@OwnerName", txtOwnerName.Text);
                    cmd.Parameters.AddWithValue("@OwnerNumber", txtOwnerNumber.Text);
                    cmd.Parameters.AddWithValue("@Whatsapp", txtWhatsapp.Text);
                    cmd.Parameters.AddWithValue("@RegistrationDate", txtRegistrationDate.Text);
                    cmd.Parameters.AddWithValue("@NABL", chkNABL.Checked.ToString());
                    cmd.Parameters.AddWithValue("@NABLnumber", txtNABLNumber.Text);
                    cmd.Parameters.AddWithValue("@RegNumber", txtRegNumber.Text);
                    cmd.Parameters.AddWithValue("@Status", ddstatus.Text);

                    conn.Open();
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
            Session["smsg"] = " " + txtClinicName.Text + " ,  Clinic Succesfully Updated ";
            Response.Redirect("AllClinic.aspx");
        }



    }
}
