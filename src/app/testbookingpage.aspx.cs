/*
 * Shows one clinic and its tests for booking; the clinic comes from the id in the query string. On
 * the first GET, loadbyQS fills the clinic's name, address and description from clinic, matched on
 * sl. loadservices then binds every clinictest row with that clinicid to lvacservice, sorted by
 * testshort. The two search buttons rebind the same list through searchtests, filtering on the
 * test name or the short name.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using Cosmetics.admin;

namespace Cosmetics.app
{
    public partial class testbookingpage : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        /// <summary>
        /// Opens a new connection from the "cs" connection string into con; each caller closes it.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first GET loads the clinic and full list; after that, the search handlers
            // rebind lvacservice on postback.
            if (!IsPostBack)
            {
                loadbyQS();
                loadservices();
            }
        }

        private void loadservices()
        {
            try
            {
                lvacservice.Items.Clear();

                dbconn();
                using (SqlCommand com = new SqlCommand())
                {
                    // clinictest.clinicid is matched against the same query-string id that
                    // loadbyQS matches against clinic.sl.
                    com.CommandText = "select * from clinictest where clinicid=@id order by testshort asc";
                    com.Parameters.AddWithValue("@id", Convert.ToString(Request.QueryString["id"]));
                    com.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(com))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacservice.DataSource = dt;
                        lvacservice.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {
                // Any failure closes the connection and discards the exception, leaving the list
                // unbound.
                con.Close();
            }
        }

        private void loadbyQS()
        {
            dbconn();
            String sql;
            sql = "select * from clinic where sl=@id";
            com = new SqlCommand(sql, con);
            com.Parameters.AddWithValue("@id", Convert.ToString(Request.QueryString["id"]));
            dr = com.ExecuteReader();
            // No matching clinic leaves the labels unchanged; several matches leave the last row's
            // values.
            while (dr.Read())
            {
                lbladdress.Text = Convert.ToString(dr["ClinicAddress"]);
                lblclinicdescription.Text = Convert.ToString(dr["ClinicDescription"]);
                lbllabname.Text = Convert.ToString(dr["ClinicName"]);
            }
            dr.Close();
            con.Close();
        }

        protected void btnsearchname_Click(object sender, EventArgs e)
        {
            // Filters the clinic's tests by full name using txtsearchname.
            searchtests("select * from clinictest where clinicid=@id and testname like @search order by testshort asc", txtsearchname.Text);
        }

        protected void btnsearch_Click(object sender, EventArgs e)
        {
            // Filters by short name using the separate txtsearchshort box.
            searchtests("select * from clinictest where clinicid=@id and testshort like @search order by testshort asc", txtsearchshort.Text);
        }

        private void searchtests(string sql, string search)
        {
            dbconn();
            using (SqlCommand com = new SqlCommand(sql, con))
            {
                com.Parameters.AddWithValue("@id", Convert.ToString(Request.QueryString["id"]));
                com.Parameters.AddWithValue("@search", "%" + search.Trim() + "%");
                using (SqlDataAdapter sda = new SqlDataAdapter(com))
                {
                    DataTable dt = new DataTable();
                    sda.Fill(dt);
                    lvacservice.DataSource = dt;
                    lvacservice.DataBind();
                }
            }
            con.Close();
        }
    }
}
