/*
 * Runs the prcchksubscription procedure with @exetype "check" when the button posts back, then
 * reloads the page; loading the page itself only calls sms.chkcookies.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
namespace Cosmetics.admin
{
    public partial class checksubscription : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        protected void Page_Load(object sender, EventArgs e)
        {
          sms.chkcookies();

        }
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        /// <summary>
        /// No other parameters are sent and no result is read; the redirect then loads the page
        /// again with a fresh GET.
        /// </summary>
        protected void btsave(object sender, EventArgs e)
        {

            dbconn();
            SqlCommand sqlComm = new SqlCommand();
            sqlComm = new SqlCommand("prcchksubscription", con);
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Parameters.AddWithValue("@exetype ", "check");

            sqlComm.ExecuteNonQuery();
            con.Close();
            Response.Redirect("checksubscription.aspx");


        }
     
    }
}
