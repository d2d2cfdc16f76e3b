/*
 * Checks the one-time code a visitor types against Session["otp"] before a package booking goes on
 * to payment. The code is removed on every attempt, so a wrong entry sends the visitor back to
 * booking.aspx and a new code is needed. A correct entry sets Session["otpok"], which
 * servicepayment requires, and forwards the package and booking query values.
 */
using Cosmetics.admin;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

namespace Cosmetics.app
{
    public partial class serviceotp : System.Web.UI.Page
    {
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = System.Web.HttpContext.Current.Request.Cookies["userinfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
            // Throws when the request has no userinfo cookie, because userinforeq is then null.
            lblmobshow.Text = Convert.ToString(userinforeq.Values["mob"].Trim());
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
            // A missing code counts as a mismatch, and the comparison is an exact text match
            // against the trimmed input.
            if (Session["otp"] == null || Convert.ToString(Session["otp"]) != txtotp.Text.Trim())
            {
                Session.Remove("otp");
                Response.Redirect("booking.aspx");
            }
            else
            {
                Session.Remove("otp");
                Session["otpok"] = "1";
                Response.Redirect("servicepayment.aspx?packagename=" + Server.UrlEncode(Request.QueryString["packagename"]) + "&packageid=" + Server.UrlEncode(Request.QueryString["packageid"]) + "&bookfor=" + Server.UrlEncode(Request.QueryString["bookfor"]) + "&serviceid=" + Server.UrlEncode(Request.QueryString["serviceid"]) + "&servicename=" + Server.UrlEncode(Request.QueryString["servicename"]));
            }
        }
    }
}
