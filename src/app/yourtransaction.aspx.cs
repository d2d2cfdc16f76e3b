/*
 * Lists the logged-in user's useraccount rows in lvactransaction on the first GET, matched by the
 * mobile number in the userinfo cookie. Rows whose remark2 is the text 'NULL' are excluded. Rows
 * where remark2 is an actual SQL NULL are excluded too, since != never returns true for NULL.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using Cosmetics.admin;

namespace Cosmetics.app
{
    public partial class yourtransaction : System.Web.UI.Page
    {
        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];

        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();

            if (!IsPostBack)
            {
                loadtransaction();
            }
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        private void loadtransaction()
        {
            try
            {

                // Clears existing items before binding the new result.
                lvactransaction.Items.Clear();


                dbconn();

                using (SqlCommand com = new SqlCommand())
                {
                    com.CommandText = "select * from useraccount where mob=@mob and remark2 != 'NULL'";
                    // Trim runs on the raw cookie value, so a missing cookie or mob entry throws
                    // and ends up in the catch below.
                    com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
                    com.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(com))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvactransaction.DataSource = dt;
                        lvactransaction.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            { }
        }
    }
}
