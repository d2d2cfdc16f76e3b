/*
 * Shows a receipt for one subscription payment, keyed by remark2 from the query string and limited
 * to the logged-in user's mobile number. It first reads the package name, user name and number
 * from subscription, where subscriptionid equals remark2. It then opens a fresh connection to read
 * the date and amount from useraccount rows whose remark2 matches. Both queries also require mob
 * to match the cookie's number, so labels for another user's records stay empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
using Cosmetics.admin;

namespace Cosmetics.app
{
    public partial class transactionslip : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
            // Runs on every request, postbacks included, so the slip is re-read each time.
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
            // The query-string remark2 is compared with subscriptionid here and with
            // useraccount.remark2 below, so the same value must appear in both tables.
            com = new SqlCommand("select * from subscription where subscriptionid=@remark2 and mob=@mob ", con);
            com.Parameters.AddWithValue("@remark2", Convert.ToString(Request.QueryString["remark2"]));
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"]).Trim());
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lblpackagename.Text = Convert.ToString(dr["packagename"]);
                lblusername.Text = Convert.ToString(dr["username"]);
                lblmob.Text = Convert.ToString(dr["mob"]);
            }
            dr.Close();
            con.Close();

            dbconn();
            com = new SqlCommand("select * from useraccount where remark2=@remark2 and mob=@mob ", con);
            com.Parameters.AddWithValue("@remark2", Convert.ToString(Request.QueryString["remark2"]));
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"]).Trim());
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                // Keeps the first ten characters of the date's string form, which depends on the
                // server culture; with a "dd/MM/yyyy hh:mm:ss" format that is the day, month and
                // year.
                lbltrandate.Text = Convert.ToString(dr["trandate"]).Substring(0,10) ;
                // Drops the last three characters of dr's text, e.g. "1497.00" becomes "1497".
                // Text shorter than three characters makes Remove throw
                // ArgumentOutOfRangeException.
                lblamount.Text = Convert.ToString(dr["dr"]).Remove(Convert.ToString(dr["dr"]).Length-3,3) ;
            }
            dr.Close();
            con.Close();
        }

    }
}
