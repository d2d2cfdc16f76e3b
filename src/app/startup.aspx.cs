/*
 * Entry page that signs a visitor in by mobile number. The first load expires the userinfo cookie.
 * Button1_Click then counts user rows for the typed number. A known number gets a fresh one-year
 * cookie holding mob and the pin from useraddress before going to dashboard.aspx, while an unknown
 * number goes to registration.aspx.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cosmetics.app
{
    public partial class startup : System.Web.UI.Page
    {
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;
        int count;
        string pincode;

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = System.Web.HttpContext.Current.Request.Cookies["userinfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
            if(!IsPostBack)
            {
                // Runs only on the first load, so the cookie written by Button1_Click on a
                // postback is not cancelled.
                clrcook();
            }            
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            dbconn();
            com = new SqlCommand("select isnull(count(sl),0) as count from userdtls where mob=@mob and usertype='User'", con);
            com.Parameters.AddWithValue("@mob", txtmob.Text.Trim());
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                count = Convert.ToInt32(dr["count"]);
            }
            dr.Close();
            con.Close();

            // isnull(count(sl),0) always returns one row, so count is set even for an unknown
            // number.
            if(count > 0)
            {
                
                dbconn();
                com = new SqlCommand("select pincode from useraddress where mob=@mob", con);
                com.Parameters.AddWithValue("@mob", txtmob.Text.Trim());
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    // With several address rows, the last pin read is the one stored.
                    pincode = Convert.ToString(dr["pincode"]);
                }
                dr.Close();
                con.Close();
                userinfo["mob"] = txtmob.Text.Trim();
                userinfo["pin"] = pincode.Trim();
                userinfo.Expires = DateTime.Now.AddYears(1);
                Response.Cookies.Add(userinfo);
                Response.Redirect("dashboard.aspx");
            }
            else
            {
                userinfo["mob"] = txtmob.Text.Trim();
                Response.Redirect("registration.aspx");
            }
        }

        private void clrcook()
        {
            // An expiry one millisecond ahead is already past by the time the browser handles it,
            // so the browser drops its userinfo cookie.
            userinfo.Expires = DateTime.Now.AddMilliseconds(1);
            Response.Cookies.Add(userinfo);
        }
    }
}
