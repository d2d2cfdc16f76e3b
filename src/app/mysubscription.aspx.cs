/*
 * Shows the user's active subscriptions. After the panel cookie check, the first request binds
 * every subscription row with the cookie's mobile number and Active status to lvacmysubscription,
 * through a DataTable filled on the shared con field.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace Cosmetics.app
{
    public partial class mysubscription : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];
        protected void Page_Load(object sender, EventArgs e)
        {
            Cosmetics.admin.sms.userpanelcookies();
            if (!IsPostBack)
            {
                loadsubscription();

            }
        }

        /// <summary>
        /// Each call replaces con with a newly opened connection.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        void loadsubscription()
        {
            try
            {
                lvacmysubscription.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "select * from subscription where substatus='Active' and mob=@mob";
                    // A missing mob value throws here and is caught by the empty catch below,
                    // leaving the list unbound.
                    cmd.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        // Fill keeps the connection open because dbconn already opened it; the
                        // Close call below ends it.
                        sda.Fill(dt);
                        lvacmysubscription.DataSource = dt;
                        lvacmysubscription.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {


            }

        }
    }
}
