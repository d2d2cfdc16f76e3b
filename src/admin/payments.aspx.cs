/*
 * Shows every row of the payments table in the paged lvacpackages list, newest first by descending
 * sl. The public getusername and getpackagename return the fname from userdtls or the packagename
 * from packages for a given id, and an empty string when nothing matches. Each of these methods
 * opens its own connection through dbconn and closes it itself.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Cosmetics.admin
{
    public partial class payments : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by the lookup methods, and each call overwrites them.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        public string username;
        public string packagename;

        /// <summary>
        /// sms.chkcookies runs on every request; the list is built only on the first one, and the
        /// paging handler reloads it after that.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Cosmetics.admin.sms.chkcookies();
            if (!IsPostBack)
            {
                loadpayments();
            }
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        /// <summary>
        /// Passes the new start row and page size to the pager inside lvacpackages, then rebinds so
        /// the chosen page is shown.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager pager1 = lvacpackages.FindControl("DataPager1") as DataPager;
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadpayments();
        }

        /// <summary>
        /// Loads all payments ordered by sl descending and binds them; any exception is caught and
        /// discarded, which leaves the list empty.
        /// </summary>
        private void loadpayments()
        {
            try
            {
                lvacpackages.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from payments order by sl desc ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacpackages.DataSource = dt;
                        lvacpackages.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Returns the fname for uid, or "" when no row matches; if several rows match, the last
        /// one read wins. A null uid is sent as an empty string.
        /// </summary>
        public string getusername(string uid)
        {
            dbconn();
            username = "";
            string query = "select fname from userdtls where userid=@userid";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@userid", uid ?? string.Empty);
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                username = Convert.ToString(dr["fname"]);
            }

            dr.Close();
            con.Close();
            return username;
        }
        /// <summary>
        /// Returns the packagename for pid, or "" when no row matches; if several rows match, the
        /// last one read wins.
        /// </summary>
        public string getpackagename(string pid)
        {
            dbconn();
            packagename = "";
            string query = "select packagename from packages where packageid=@packageid";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@packageid", pid ?? string.Empty);
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                packagename = Convert.ToString(dr["packagename"]);
            }

            dr.Close();
            con.Close();
            return packagename;
        }
    }
}
