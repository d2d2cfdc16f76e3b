/*
 * Lists the active packages offered at the visitor's pin code in the lvacservice list view.
 * Page_Load runs sms.userpanelcookies on every request and binds the list only on the first load.
 * The pin comes from the userinfo cookie, which is read when the page object is built.
 */
using Cosmetics.admin;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;

namespace Cosmetics.app
{
    public partial class ourservices : System.Web.UI.Page
    {
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;
        HttpCookie userinfo = new HttpCookie("userinfo");
        /// <summary>
        /// Read once per request when the page object is constructed; it is null when the request
        /// carries no userinfo cookie.
        /// </summary>
        HttpCookie userinforeq = System.Web.HttpContext.Current.Request.Cookies["userinfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
            if (!IsPostBack)
            {
                loadservices();
            }
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        private void loadservices()
        {
            try
            {
                lvacservice.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // A package is kept only if pintopackage links it to the given pin and its
                    // status is Active.
                    cmd.CommandText = "select * from packages where EXISTS (select packageid from pintopackage where packages.packageid= pintopackage.packageid and pincode=@pin) AND packagestatus='Active'";
                    cmd.Parameters.AddWithValue("@pin", userinforeq.Values["pin"] ?? "");
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacservice.DataSource = dt;
                        lvacservice.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception)
            {
                // Any failure is swallowed here, so the list stays empty after the earlier
                // Items.Clear.
                con.Close();
            }
        }
    }
}
