/*
 * Admin page for bills that users pay to the admin. On the first GET it lists bills whose
 * paystatus is 'Processing' and shows totals for collected bills. When exe=edit, it also fills a
 * detail panel from ubillid, packageid and userid in the query string. Button2 then records a
 * transaction id and remark, sets the bill to 'Admin Collect' and sends a message built from the
 * panel's labels. getpackage, getuser and getusermob are public id-to-text lookups, and each opens
 * its own connection.
 */
namespace Cosmetics.admin
{
    using System;
    using System.Configuration;
    using System.Data.SqlClient;

    public partial class paybilltoadmin : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        public string package;
        public string user;
        public string mob;

        protected void Page_Load(object sender, EventArgs e)
        {
            sms.chkcookies();
            if (!IsPostBack)
            {
                loaduserbill();
                showdata();
                paidamount();
            }
        }
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        protected void opc1(object sender, System.Web.UI.WebControls.PagePropertiesChangingEventArgs e)
        {
            // Rebinds after the pager range changes because the list is bound to a plain
            // DataTable.
            System.Web.UI.WebControls.DataPager pager1 = (System.Web.UI.WebControls.DataPager)lvacuserbill.FindControl("DataPager1");
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loaduserbill();
        }

        private void loaduserbill()
        {
            try
            {
                lvacuserbill.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from userbilltoadmin where paystatus='Processing' order by sl desc ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        System.Data.DataTable dt = new System.Data.DataTable();
                        sda.Fill(dt);
                        lvacuserbill.DataSource = dt;
                        lvacuserbill.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {
                con.Close();

            }
        }

        private void showdata()
        {
            // The three lookups share one connection, and each reader is closed before the next
            // command runs.
            if (Request.QueryString["exe"] == "edit")
            {
                dbconn();
                com = new SqlCommand("select packagename from packages where packageid=@packageid", con);
                com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? "");

                dr = com.ExecuteReader();

                while (dr.Read())
                {
                    lblpackage.Text = Convert.ToString(dr["packagename"]).Trim();
                }
                dr.Close();

                com = new SqlCommand("select fname,lname,mob from userdtls where userid=@userid", con);
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");

                dr = com.ExecuteReader();

                while (dr.Read())
                {
                    // First and last names are joined with no separator: fname "Ab" and lname "Cd"
                    // give "AbCd".
                    lblusername.Text = Convert.ToString(dr["fname"]).Trim() + Convert.ToString(dr["lname"]).Trim();
                    lblmob.Text = Convert.ToString(dr["mob"]).Trim();
                }
                dr.Close();

                com = new SqlCommand("select  totamount, paydate from userbilltoadmin where ubillid=@ubillid", con);
                com.Parameters.AddWithValue("@ubillid", Convert.ToString(Request.QueryString["ubillid"]) ?? "");

                dr = com.ExecuteReader();

                while (dr.Read())
                {
                    lblamount.Text = Convert.ToString(dr["totamount"]).Trim();
                    // Keeps the first ten characters of paydate's string form. A string shorter
                    // than ten characters makes Substring throw, including the empty string a NULL
                    // paydate converts to.
                    lbldelidate.Text = Convert.ToString(dr["paydate"]).Substring(0, 10).Trim();
                }
                dr.Close();
                con.Close();
                // The collect button is shown only once a bill has been loaded into the panel.
                Button2.Visible = true;
            }
        }

        /// <summary>
        /// Returns the packagename for pid, or an empty string when none matches; it overwrites the
        /// shared com and dr fields.
        /// </summary>
        public string getpackage(string pid)
        {
            dbconn();
            package = "";
            string query = "select packagename from packages where packageid=@packageid";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@packageid", pid ?? "");
            dr = com.ExecuteReader();

            while (dr.Read())
            {
                package = Convert.ToString(dr["packagename"]);

            }

            dr.Close();
            con.Close();
            return package;
        }

        /// <summary>
        /// Same lookup pattern as getpackage; the result is fname and lname joined without a space.
        /// </summary>
        public string getuser(string uid)
        {
            dbconn();
            user = "";
            string query = "select fname,lname from userdtls where userid=@userid";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@userid", uid ?? "");
            dr = com.ExecuteReader();

            while (dr.Read())
            {
                user = Convert.ToString(dr["fname"]) + Convert.ToString(dr["lname"]);

            }

            dr.Close();
            con.Close();
            return user;
        }

        /// <summary>
        /// Returns the mob column for the user, or an empty string when no row matches.
        /// </summary>
        public string getusermob(string uid)
        {
            dbconn();
            mob = "";
            string query = "select mob from userdtls where userid=@userid";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@userid", uid ?? "");
            dr = com.ExecuteReader();

            while (dr.Read())
            {
                mob = Convert.ToString(dr["mob"]);

            }

            dr.Close();
            con.Close();
            return mob;
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            dbconn();
            // Both ubillid and userid must match, so a bill id paired with a different user id
            // updates no row.
            com = new SqlCommand("update userbilltoadmin set transid=@transid,remark= @remark,paystatus='Admin Collect' where ubillid=@ubillid and userid=@userid", con);
            com.Parameters.AddWithValue("@transid", Convert.ToString(txttransid.Text.Trim()));
            com.Parameters.AddWithValue("@remark", Convert.ToString(txtremark.Text.Trim()));
            com.Parameters.AddWithValue("@ubillid", Convert.ToString(Request.QueryString["ubillid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.ExecuteNonQuery();
            con.Close();
            // The number is "+91" followed by the mobile label, and the text uses the package and
            // amount labels. These labels were filled by showdata on the first GET and come back
            // through view state on this postback.
            sms.sendwamsg("+91" + lblmob.Text.Trim() + "", " Dear Customer Your Bill For service " + lblpackage.Text.Trim() + " , of amount " + lblamount.Text.Trim() + ",  successfully Received.");
            Response.Redirect("paybilltoadmin.aspx");

        }

        private void paidamount()
        {
            dbconn();
            // Sums totamount over collected bills; ISNULL turns the NULL of an empty set into 0.
            com = new SqlCommand("select ISNULL(SUM(totamount),0) as bal from userbilltoadmin where paystatus='Admin Collect'", con);

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lbltotcolamount.Text = "₹ " + Convert.ToString(dr["bal"]);
            }
            dr.Close();

            // Sums totamount minus amount over the same bills: a bill with totamount 1100 and
            // amount 1000 adds 100 here and 1100 to the total above.
            com = new SqlCommand("select ISNULL(SUM(totamount-amount),0) as balll from userbilltoadmin where paystatus='Admin Collect'", con);

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lblcom.Text = "₹ " + Convert.ToString(dr["balll"]);
            }
            dr.Close();
            con.Close();
        }
    }
}
