/*
 * Second step of provider sign-in. Without a spinfo cookie, the page returns to login.aspx.
 * btconotp reads the passcode stored for the cookie's mobile and compares it with the trimmed
 * typed text. On a match, it copies the mobile into Session["spmob"] and opens the dashboard;
 * otherwise it reloads itself.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Cosmetics.admin;

namespace Cosmetics.SP
{
    public partial class otp : System.Web.UI.Page
    {
        HttpCookie spinfo = new HttpCookie("spinfo");
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        public string pass;
        protected void Page_Load(object sender, EventArgs e)
        {



            if (spinforeq == null)
            {
                // Response.Redirect ends the request here, so nothing below runs without the
                // cookie.
                Response.Redirect("login.aspx");
            }

            if (!IsPostBack)
            {
               
                txtotp.Focus();
            }
        }




        


        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        public void btconotp(object sender, EventArgs e)
        {
            dbconn();
            com = new SqlCommand("select passcode from serviceprovider where spmob=@mob", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"]) ?? "");

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                // Both sides are trimmed, so a stored " 1234 " matches a typed "1234".
                pass = Convert.ToString(dr["passcode"]).Trim();
            }
            dr.Close();
            con.Close();

            // If no provider row exists, pass stays null and never equals the typed text, even an
            // empty one.
            if (pass == txtotp.Text.Trim())
            {
                Session["spmob"] = spinforeq.Values["mob"];

                Response.Redirect("dashboard.aspx");
            }
            else
            {
                Response.Redirect("otp.aspx");
            }
        }
    }
}
