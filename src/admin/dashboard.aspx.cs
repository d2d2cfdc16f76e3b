/*
 * Fills the admin dashboard on the first GET with five count labels and four short lists: recent
 * users, pending bookings, subscriptions and payments. Page_Load calls sms.chkcookies first and
 * then runs each loader in turn. Each loader opens its own connection from the "cs" connection
 * string through dbconn, reads its data and closes the connection. The command, connection and
 * reader are shared fields, so every method replaces them. getusername and getpackagename are
 * public lookups that turn an id into display text with one query per call.
 */
namespace Cosmetics.admin
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public partial class dashboard : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every query method here; dbconn and each new SqlCommand overwrite them, so a
        /// method must close its reader before another method reuses these fields.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        public string username;
        public string packagename;

        HttpCookie admininfo = new HttpCookie("admininfo");
        HttpCookie admininforeq = HttpContext.Current.Request.Cookies["admininfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is loaded.
            sms.chkcookies();
            // Data is queried only on the first GET; postbacks do not re-run the counts or lists.
            if (!IsPostBack)
            {
                showdata();
                loaduser();
                loadbookings();
                loadsubs();
                loadpayments();
            }
        }

        public void dbconn()
        {
            // Convert.ToString on the settings entry yields its connection string, and a missing
            // "cs" entry becomes an empty string, so Open then fails.
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        private void showdata()
        {
            dbconn();
            // Each aggregate query returns exactly one row, so the loop sets its label once. The
            // reader is closed before the next command because the same open connection serves all
            // five counts.
            com = new SqlCommand("select ISNULL(COUNT(sl),0) as countpackage from packages ", con);

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lbltotpackages.Text = Convert.ToString(dr["countpackage"]);

            }
            dr.Close();

            // Counts only bookings whose status is exactly 'Pending'.
            com = new SqlCommand("select ISNULL(COUNT(sl),0) as countbook from bookedpackage where bookingstatus='Pending'", con);

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lbltotbookings.Text = Convert.ToString(dr["countbook"]);

            }
            dr.Close();
            // The alias countbook is reused here, and the label below must read that same alias.
            com = new SqlCommand("select ISNULL(COUNT(sl),0) as countbook from subscription where substatus='Active'", con);

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lbltotsubs.Text = Convert.ToString(dr["countbook"]);

            }
            dr.Close();
            com = new SqlCommand("select ISNULL(COUNT(sl),0) as countuser from userdtls where usertype='User' ", con);

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lbltotuser.Text = Convert.ToString(dr["countuser"]);

            }
            dr.Close();
            com = new SqlCommand("select ISNULL(COUNT(sl),0) as countsp from serviceprovider where spstatus='Active' ", con);

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lbltotsp.Text = Convert.ToString(dr["countsp"]);

            }
            dr.Close();





            // The single connection stays open across all five counts and is closed only after the
            // last reader.
            con.Close();

        }

        private void loaduser()
        {
            // Any exception is caught and dropped, so a failed query leaves this list empty while
            // the rest of the page still renders.
            try
            {
                lvacpackages.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Keeps rows whose sl is within five of the largest sl. With MAX(sl) = 120 the
                    // filter is sl > 115, giving 116 to 120, so at most five rows and fewer when
                    // sl values have gaps. On an empty table MAX is NULL, the comparison is never
                    // true and the list is empty.
                    cmd.CommandText = "SELECT * FROM userdtls WHERE sl > (SELECT MAX(sl) - 5 FROM userdtls) order by sl desc ";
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


        private void loadbookings()
        {
            try
            {
                lvacbook.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // The five-row window is taken over all bookings before the Pending filter.
                    // The list therefore shows only pending rows among the latest five sl values,
                    // which can be fewer than five even when older pending rows exist.
                    cmd.CommandText = "SELECT * FROM bookedpackage WHERE sl > (SELECT MAX(sl) - 5 FROM bookedpackage) and bookingstatus='Pending' order by sl desc ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacbook.DataSource = dt;
                        lvacbook.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {

            }
        }

        private void loadsubs()
        {
            try
            {
                lvacsubs.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * FROM subscription WHERE sl > (SELECT MAX(sl) -5 FROM subscription) order by sl desc ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacsubs.DataSource = dt;
                        lvacsubs.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {

            }
        }

        private void loadpayments()
        {
            try
            {
                lvacpayment.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Same top-five-sl window as the other lists, applied to payments.
                    cmd.CommandText = "SELECT * FROM payments WHERE sl > (SELECT MAX(sl) -5 FROM payments) order by sl desc ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacpayment.DataSource = dt;
                        lvacpayment.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns fname for the given userid, or an empty string when no row matches; a null uid
        /// is sent as an empty string. If several rows match, the last one read wins. It opens and
        /// closes its own connection and overwrites the shared com and dr fields.
        /// </summary>
        public string getusername(string uid)
        {
            dbconn();
            username = "";
            string query = "select fname from userdtls where userid=@userid";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@userid", uid ?? "");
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
        /// Same pattern as getusername over packages: returns the matching packagename, or an empty
        /// string when none matches.
        /// </summary>
        public string getpackagename(string pid)
        {
            dbconn();
            packagename = "";
            string query = "select packagename from packages where packageid=@packageid";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@packageid", pid ?? "");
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
