/*
 * Confirms a cash-on-delivery subscription for the logged-in user. Page_Load requires
 * Session["otpok"] and then runs getdata. getdata reads the user's name, id and mail by the
 * cookie's mobile number, and prices the package as its amount times the duration in the query
 * string. Because getdata runs on every request, postbacks included, Button1_Click can use those
 * fields. Button1_Click records the subscription via prcsubscription, clears otpok, sends a
 * message through sms.sendwamsg and redirects to success.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using Cosmetics.admin;

namespace Cosmetics.app
{
    public partial class subspay : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;

        HttpCookie userinfo = new HttpCookie("userinfo");
        /// <summary>
        /// Read from the request when the page object is built. If the cookie is absent this is
        /// null, and the later reads of Values["mob"] throw.
        /// </summary>
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];

        /// <summary>
        /// Filled by getdata on each request and read by Button1_Click and by lblamount.
        /// </summary>
        String username, userid, email, amount;
       
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
            // Without otpok in session the user goes back to subscription.aspx. Response.Redirect
            // ends the request here, so getdata does not run.
            if (Session["otpok"] == null)
            {
                Response.Redirect("subscription.aspx");
            }

            // The package name comes from the query string and is HTML-encoded before it is shown.
            lblpackagena.Text = Server.HtmlEncode(Convert.ToString(Request.QueryString["packagename"]));
            getdata();
            lblamount.Text = amount;
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        private void getdata()
        {
            dbconn();
            com = new SqlCommand("select * from userdtls where mob=@mob and usertype='User'", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"]));
            dr = com.ExecuteReader();
            while (dr.Read())
            { 
              // First and last names are joined with no space, e.g. "Ann" and "Lee" give "AnnLee".
              // If several rows match, the last one read wins.
              username = Convert.ToString(dr["fname"]).Trim() + Convert.ToString(dr["lname"]).Trim() ; 
              userid = Convert.ToString(dr["userid"]); 
              email = Convert.ToString(dr["mail"]) ;
            }
            dr.Close();
            // the price is the package's, times the months chosen
            com = new SqlCommand("select amount from packages where packageid=@packageid", con);
            com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]).Trim());
            // The amount is the package amount times duration, e.g. 499 and "3" give "1497". A
            // null scalar converts to 0, giving "0"; a non-numeric duration throws
            // FormatException.
            amount = Convert.ToString(Convert.ToInt32(com.ExecuteScalar()) * Convert.ToInt32(Convert.ToString(Request.QueryString["duration"]).Trim()));
            con.Close();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com = new SqlCommand();
            com = new SqlCommand("prcsubscription", con);
            com.CommandType = CommandType.StoredProcedure;
            // A new subscription is sent with @subscriptionid and @prevuserid fixed at "0" and
            // @paytype at "Cod"; @cool is taken from the appSettings entry "cool".
            com.Parameters.AddWithValue("@subscriptionid ", "0");
            com.Parameters.AddWithValue("@prevuserid ", "0");
            com.Parameters.AddWithValue("@paytype ", "Cod");
            com.Parameters.AddWithValue("@packagename ", Convert.ToString(Request.QueryString["packagename"]).Trim());
            com.Parameters.AddWithValue("@packageid ", Convert.ToString(Request.QueryString["packageid"]).Trim());
            com.Parameters.AddWithValue("@username ", Convert.ToString(username).Trim());
            com.Parameters.AddWithValue("@userid ", Convert.ToString(userid).Trim());
            com.Parameters.AddWithValue("@mob ", Convert.ToString(userinforeq.Values["mob"]).Trim());
            com.Parameters.AddWithValue("@mail ", Convert.ToString(email).Trim());
            com.Parameters.AddWithValue("@duration ", Convert.ToString(Request.QueryString["duration"]).Trim());
            com.Parameters.AddWithValue("@amount ", amount);
            com.Parameters.AddWithValue("@remark ", Convert.ToString(Request.QueryString["remark"]).Trim());
            com.Parameters.AddWithValue("@cool ", Convert.ToString(ConfigurationManager.AppSettings["cool"]));
            com.Parameters.AddWithValue("@exetype ", "insert");
            com.ExecuteNonQuery();
            con.Close();
            // Clearing otpok means any later load of this page redirects to subscription.aspx
            // until otpok is set again.
            Session.Remove("otpok");

            //wa msg
            sms.sendwamsg("+91" + Convert.ToString(userinforeq.Values["mob"]).Trim(),
             " Congrats !! " + username.Trim() + " , Your Subscription for package : " + Convert.ToString(Request.QueryString["packagename"]).Trim() + ", of dureation " + Convert.ToString(Request.QueryString["duration"]).Trim() + " months, amount of ₹" + amount + " successfully done.");

            Response.Redirect("success.aspx");
        }
    }
}
