/*
 * Lists clinics: the first request binds every row of Clinic to lvClinics, and the search button
 * rebinds it with only the clinics whose pincode equals the trimmed text box value.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cosmetics.app
{
    public partial class ClinicList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindClinicData();
            }
        }
        private void BindClinicData()
        {
            string constr = ConfigurationManager.ConnectionStrings["cs"].ConnectionString;
            // SqlDataAdapter.Fill opens the closed connection itself and closes it again, so no
            // explicit Open is needed; the using block disposes it.
            using (SqlConnection con = new SqlConnection(constr))
            {
                SqlCommand cmd = new SqlCommand("Select * from Clinic", con);
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    lvClinics.DataSource = dt;
                    lvClinics.DataBind();
                }
            }
        }
        
        protected void btnsearch_Click(object sender, EventArgs e)
        {
            string constr = ConfigurationManager.ConnectionStrings["cs"].ConnectionString;
            using (SqlConnection con = new SqlConnection(constr))
            {
                // Exact match only; an empty box matches rows whose pincode is an empty string,
                // and a search with no match binds an empty table.
                SqlCommand cmd = new SqlCommand("Select * from Clinic where pincode=@pincode", con);
                cmd.Parameters.AddWithValue("@pincode", txtpincode.Text.Trim());
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    DataTable dt = new DataTable();
                    da.Fill(dt);
                    lvClinics.DataSource = dt;
                    lvClinics.DataBind();
                }
            }
        }
    }
}
