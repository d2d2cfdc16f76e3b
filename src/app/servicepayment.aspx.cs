/*
 * Confirms a package booking that has passed the code check. Page_Load requires Session["otpok"],
 * shows the HTML-encoded package and date from the query string, and runs getdata. getdata loads
 * the visitor's name, id, mail, address and pin using the mobile number in the userinfo cookie.
 * Button2_Click then inserts the booking with stored procedure prcbookedpackage, clears otpok,
 * sends a confirmation through sms.sendwamsg and redirects to success2.aspx.
 */
using Cosmetics.admin;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

namespace Cosmetics.app
{
    public partial class servicepayment : System.Web.UI.Page
    {
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = System.Web.HttpContext.Current.Request.Cookies["userinfo"];

        /// <summary>
        /// getdata fills these on each request. A new page object is built for every request, so
        /// Button2_Click depends on Page_Load having already run getdata.
        /// </summary>
        string username, userid, email,address,pin;

        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
            if (Session["otpok"] == null)
            {
                // Response.Redirect ends the request here, so nothing below runs when the flag is
                // absent.
                Response.Redirect("booking.aspx");
            }
            // Query values are HTML-encoded before display because they come straight from the
            // URL.
            lblservicena.Text = Server.HtmlEncode(Convert.ToString(Request.QueryString["packagename"]));
            lblbookfor.Text = Server.HtmlEncode(Convert.ToString(Request.QueryString["bookfor"]));
            getdata();
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        private void getdata()
        {
            dbconn();
            com = new SqlCommand("select * from userdtls where mob=@mob and usertype='User'",con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"]) ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                // First and last names are joined with no space; with several matching rows the
                // last one wins.
                username = Convert.ToString(dr["fname"]).Trim() + Convert.ToString(dr["lname"]).Trim();
                userid = Convert.ToString(dr["userid"]);
                email = Convert.ToString(dr["mail"]);
            }
            dr.Close();


            // Reuses the same open connection once the first reader is closed, since a connection
            // holds only one open reader at a time.
            com = new SqlCommand("select * from useraddress where mob=@mob", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"]).Trim());
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                address = Convert.ToString(dr["uadd"]);
                pin = Convert.ToString(dr["pincode"]);
            }
            dr.Close();
            con.Close();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            dbconn();

            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcbookedpackage", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@bookid ", "0");
            cmd.Parameters.AddWithValue("@prevuserid ", "0");
            // Package, service and date come from the query string that serviceotp forwarded.
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(Request.QueryString["packagename"]).Trim());
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(Request.QueryString["packageid"]).Trim());
            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(Request.QueryString["servicename"]).Trim());
            cmd.Parameters.AddWithValue("@serviceid ", Convert.ToString(Request.QueryString["serviceid"]).Trim());
            cmd.Parameters.AddWithValue("@username ", Convert.ToString(username).Trim());
            cmd.Parameters.AddWithValue("@userid ", Convert.ToString(userid).Trim());
            cmd.Parameters.AddWithValue("@mob ", Convert.ToString(userinforeq.Values["mob"]).Trim());
            cmd.Parameters.AddWithValue("@email ", Convert.ToString(email).Trim());
            cmd.Parameters.AddWithValue("@bookfor ", Convert.ToString(Request.QueryString["bookfor"]).Trim());
            cmd.Parameters.AddWithValue("@useradd ", Convert.ToString(address).Trim());
            cmd.Parameters.AddWithValue("@pincode ", Convert.ToString(pin).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "insert");
            cmd.ExecuteNonQuery();
            con.Close();
            // Removing otpok means a repeated submit or a reload is sent back to booking.aspx by
            // Page_Load.
            Session.Remove("otpok");


            // The message uses username as built in getdata, so the first and last names appear
            // run together.
            sms.sendwamsg("+91" + Convert.ToString(userinforeq.Values["mob"]).Trim(), " Congrats !! " + username.Trim() + " , Your Booking for package : " + Convert.ToString(Request.QueryString["packagename"]).Trim()+ ", for Date : " + Convert.ToString(Request.QueryString["bookfor"]).Trim() +" successfully done.");

            Response.Redirect("success2.aspx");
        }
    }
}
