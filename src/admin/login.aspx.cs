/*
 * Handles the admin sign-in form. The first GET expires any admininfo cookie. The login button
 * checks the entered mail and password against active Admin rows in userdtls. On a match it writes
 * a one-day admininfo cookie holding the mail and redirects to the dashboard.
 */
namespace Cosmetics.admin
{
    using System;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class login : Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        public int logincount;
        HttpCookie admininfo = new HttpCookie("admininfo");
        HttpCookie admininforeq = HttpContext.Current.Request.Cookies["admininfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Runs only on the first GET, so opening this page clears the admin cookie.
                clrcook();
            }
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        protected void btlogin(object sender, EventArgs e)
        {
            dbconn();
            // Counts matching rows instead of reading them. Any count above zero accepts the
            // login; with no match logincount stays 0 and the page simply re-renders.
            com = new SqlCommand("select isnull(count(sl),0) as logincount from userdtls where mail=@mail and pass=@pass and usertype='Admin' and userstatus='Active'", con);
            com.Parameters.AddWithValue("@mail", txtmail.Text.Trim());
            com.Parameters.AddWithValue("@pass", txtpass.Text.Trim());
            dr = com.ExecuteReader();

            while (dr.Read())
            {
                logincount = Convert.ToInt32(dr["logincount"]);
            }
            dr.Close();
            con.Close();

            if (logincount > 0)
            {
                admininfo["mail"] = txtmail.Text.Trim();
                admininfo.Expires = DateTime.Now.AddDays(1);
                // The cookie is added before Redirect, which ends the response.
                Response.Cookies.Add(admininfo);
                Response.Redirect("dashboard.aspx");
            }
        }

        private void clrcook()
        {
            // An expiry one millisecond ahead is already past when the browser receives it, so the
            // browser discards its admininfo cookie.
            admininfo.Expires = DateTime.Now.AddMilliseconds(1);
            Response.Cookies.Add(admininfo);
        }
    }
}
