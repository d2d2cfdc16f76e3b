/*
 * Lets the logged-in user submit a suggestion. Every load, postbacks included, looks up the user's
 * first and last name by the mobile number in the userinfo cookie and stores it in na. The button
 * then saves the text through prcsuggestion with that number and name, and redirects to the same
 * page so the box comes back empty.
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
    public partial class suggestion : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        /// <summary>
        /// fname and lname joined without a space; set by getdata before Button1_Click runs on the
        /// same postback.
        /// </summary>
        string na;

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();

            // There is no IsPostBack check, so na is refreshed on the click postback too.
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
            com = new SqlCommand("select fname , lname from userdtls where mob=@mob and usertype='User'", con);
            // Trim is called on the raw cookie value, so a missing cookie or missing mob entry
            // throws here.
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                // If no user row matches, na stays null; if several match, the last one read wins.
                na = Convert.ToString(dr["fname"]) + Convert.ToString(dr["lname"]);
            }
            dr.Close();
            con.Close();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com = new SqlCommand();
            com = new SqlCommand("prcsuggestion", con);
            com.CommandType = CommandType.StoredProcedure;
            // The same cookie number used for the name lookup is stored with the suggestion.
            com.Parameters.AddWithValue("@mob ", Convert.ToString(userinforeq.Values["mob"].Trim()));
            com.Parameters.AddWithValue("@username ", na);
            com.Parameters.AddWithValue("@sugdesc ", Convert.ToString(txtdesc.Text.Trim()));
            com.Parameters.AddWithValue("@exetype ", "insert");
            com.ExecuteNonQuery();
            con.Close();
            Response.Redirect("suggestion.aspx");
        }
    }
}
