/*
 * Shows all of the user's pending bookings. After the panel cookie check, the first request binds
 * every bookedpackage row with the cookie's mobile number and Pending status to lvacmyservice.
 * There is no row limit, unlike the four-row dashboard list.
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
    public partial class myservices : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];
        protected void Page_Load(object sender, EventArgs e)
        {
            Cosmetics.admin.sms.userpanelcookies();
            // Postbacks skip the query.
            if (!IsPostBack)
            {
              
                loadmyservices();
                
            }
        }

        /// <summary>
        /// Opens a new connection into con; loadmyservices closes it on success.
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
                    cmd.CommandText = "select * from bookedpackage where mob=@mob"+
                        " and bookingstatus='Pending'";
                    // A missing mob value throws here; the catch below ignores it and the page
                    // renders without rows.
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


            }

        }
    }
}
