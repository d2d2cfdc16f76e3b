/*
 * User dashboard. Every request copies the mobile and pincode cookie values into hidden fields.
 * The first request fills two counters and four lists: pending bookings, active subscriptions,
 * active packages for the pincode and recent transactions. Each loader opens the shared con
 * through dbconn and binds a DataTable to its list view, and getimg turns a user id into an icon
 * URL. The three link buttons redirect to other pages.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace Cosmetics.app
{
    public partial class dashboard : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];
        public string userimg;
        protected void Page_Load(object sender, EventArgs e)
        {
            Cosmetics.admin.sms.userpanelcookies();
            // Runs on postbacks too, so the fields always carry the current cookie values.
            hfmob.Value = Convert.ToString(userinforeq.Values["mob"]);
            hfpin.Value = Convert.ToString(userinforeq.Values["pin"]);
            if (!IsPostBack)
            {
                // The loaders run only on the first request, so postbacks do not query them again.
                showdata();
                loadmyservices();
                loadsubscription();
                loadservices();
                loadtransaction();
            }
        }

        /// <summary>
        /// Each call replaces con with a newly opened connection that the caller closes.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        void loadmyservices()
        {
            try
            {
                lvacmyservice.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Only up to four pending bookings appear here; TOP without ORDER BY leaves
                    // the choice of which four to the database.
                    cmd.CommandText = "select top 4 * from bookedpackage where mob=@mob"+
                        " and bookingstatus='Pending'";
                    // A missing mob value throws here and lands in the catch below.
                    cmd.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacmyservice.DataSource = dt;
                        lvacmyservice.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {
                // On a failure the connection is closed and the error is not rethrown, so the page
                // still renders without this list.
                con.Close();


            }

        }


        /// <summary>
        /// Binds every active subscription for the cookie mobile number, with no row limit.
        /// </summary>
        void loadsubscription()
        {
            try
            {
                lvacmysubscription.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "select * from subscription where substatus='Active' and mob=@mob";
                    cmd.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacmysubscription.DataSource = dt;
                        lvacmysubscription.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {


            }

        }


        /// <summary>
        /// Lists the same active packages for the user's pincode that the master page counts.
        /// </summary>
        void loadservices()
        {
            try
            {
                lvacservice.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "select * from packages where EXISTS (select packageid from pintopackage where packages.packageid= pintopackage.packageid" +
                " and pincode=@pin) " + "AND packagestatus='Active'";
                    // A missing pin is sent as an empty string, matching no pintopackage row with
                    // a real pincode.
                    cmd.Parameters.AddWithValue("@pin", userinforeq.Values["pin"] ?? "");
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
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
                con.Close();


            }

        }

        void loadtransaction()
        {
            try
            {
                lvactransaction.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // At most five rows. Rows whose remark2 is the text NULL are left out, and so
                    // are rows where remark2 is a SQL NULL, since the comparison is not true for
                    // them.
                    cmd.CommandText= "select top 5 * from useraccount where mob=@mob and remark2 != 'NULL'";
                    cmd.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvactransaction.DataSource = dt;
                        lvactransaction.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {


            }

        }
        /// <summary>
        /// Returns the icon URL for a user's gender, opening its own connection on each call.
        /// </summary>
        public string getimg(string uid)
        {
            dbconn();
            string query = "select gender from userdtls where userid=@userid";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@userid", uid ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                userimg = Convert.ToString(dr["gender"]);
            }
            dr.Close();
            con.Close();
            // userimg is a field, so with no matching row it keeps the previous call's value; that
            // is already a URL, neither Male nor Female, so the male icon is returned. Only Female
            // survives the separate if that follows the Male branch.
            if (userimg == "Male")
            {
                userimg = "https://img.icons8.com/officel/80/person-male.png";
            }
            if (userimg == "Female")
            {
                userimg = "https://img.icons8.com/office/16/person-female-skin-type-1-2.png";
            }
            else
            {
                userimg = "https://img.icons8.com/officel/80/person-male.png";
            }
            return userimg;

        }
        void showdata()
        {
            dbconn();
            // Counts pending bookings and active subscriptions for the cookie mobile number, each
            // on its own connection; COUNT always gives one row.
            com = new SqlCommand("select ISNULL(COUNT(sl),0 )as bookings from bookedpackage where mob=@mob and bookingstatus='Pending'", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lblservices.Text = Convert.ToString(dr["bookings"]);
            }
            dr.Close();
            con.Close();
            dbconn();
            com = new SqlCommand("select ISNULL(COUNT(sl),0 )as subs from subscription where mob=@mob and substatus='Active'", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lblsubs.Text= Convert.ToString(dr["subs"]);
            }
            dr.Close();
            con.Close();
        }

        protected void btnbooking_Click(object sender, EventArgs e)
        {
            // Passing true ends the response right after the redirect is issued.
            Response.Redirect("ClinicList.aspx",true);
        }

       
        protected void btnmedicinestores_Click(object sender, EventArgs e)
        {
            Response.Redirect("medicines.aspx",true);
        }

        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            Response.Redirect("clinics.aspx",true);
        }
    }
}
