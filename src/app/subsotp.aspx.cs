/*
 * Checks the code the visitor types against Session["otp"], which subscription's executewaapi
 * sets, before a subscription goes on to payment. The code is removed on every attempt, so a wrong
 * entry returns to subscription.aspx, where a new code must be requested. A match sets
 * Session["otpok"] and forwards to subspay.aspx.
 */
using Cosmetics.admin;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;

namespace Cosmetics.app
{
    public partial class subsotp : System.Web.UI.Page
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
            if (Session["otp"] == null || Convert.ToString(Session["otp"]) != txtotp.Text.Trim())
            {
                Session.Remove("otp");
                Response.Redirect("subscription.aspx");
            }
            else
            {
                Session.Remove("otp");
                Session["otpok"] = "1";
                // Forwards packagename, packageid, duration, amount and remark; the type value
                // from subscription is not passed on.
                Response.Redirect("subspay.aspx?packagename=" + Server.UrlEncode(Request.QueryString["packagename"]) + "&packageid=" + Server.UrlEncode(Request.QueryString["packageid"]) + "&duration=" + Server.UrlEncode(Request.QueryString["duration"]) + "&amount=" + Server.UrlEncode(Request.QueryString["amount"]) + "&remark=" + Server.UrlEncode(Request.QueryString["remark"]));
            }
        }
    }
}
