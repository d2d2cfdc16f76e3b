/*
 * Shows the slip for one booking, chosen by the bookid query value. The query also requires the
 * mobile number from the userinfo cookie, so a booking made under another number matches nothing
 * and the labels keep their markup text.
 */
using Cosmetics.admin;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

namespace Cosmetics.app
{
    public partial class serviceslip : System.Web.UI.Page
    {
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = System.Web.HttpContext.Current.Request.Cookies["userinfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
            showdata();
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        private void showdata()
        {
            dbconn();
            com = new SqlCommand("select * from bookedpackage where bookid=@bookid and mob=@mob ", con);
            // A missing bookid is sent as an empty string.
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"]).Trim());
            // With several matching rows the labels show the last one read.
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lblstatus.Text = Convert.ToString(dr["bookingstatus"]);
                lblpackagename.Text = Convert.ToString(dr["packagename"]);
                lblusername.Text = Convert.ToString(dr["username"]);
                lblmob.Text = Convert.ToString(dr["mob"]);
                // Keeps the first ten characters of the date text, which drops the time when the
                // culture writes its date part in ten characters; a shorter string throws.
                lblbookdate.Text = Convert.ToString(dr["bookeddate"]).Substring(0, 10);
                lblbookfor.Text = Convert.ToString(dr["bookfor"]).Substring(0, 10);
                lbladd.Text = Convert.ToString(dr["useradd"]);
                lblpin.Text = Convert.ToString(dr["pincode"]);
            }
            dr.Close();
            con.Close();
        }
    }
}
