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
            if (Convert.ToString(Session["otp"]) != txtotp.Text.Trim())
            {
                Session.Remove("otp");
                Response.Redirect("subscription.aspx");
            }
            else
            {
                Session.Remove("otp");
                Response.Redirect("subspay.aspx?packagename=" + Request.QueryString["packagename"] + " &packageid=" + Request.QueryString["packageid"] + " &duration=" + Request.QueryString["duration"] + " &amount=" + Request.QueryString["amount"] + " &remark=" + Request.QueryString["remark"]);
            }
        }
    }
}
