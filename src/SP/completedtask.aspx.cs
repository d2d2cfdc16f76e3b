/*
 * Shows a signed-in service provider up to five bookings with status Delivered whose pincode is
 * mapped to the provider's mobile number in pintosp. The mobile number comes from the spinfo
 * cookie. sms.sppanelcookies runs on every request, and the list is bound only on the first load,
 * not on postbacks.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Cosmetics.admin;


namespace Cosmetics.SP
{
    public partial class completedtask : System.Web.UI.Page
    {
        HttpCookie spinfo = new HttpCookie("spinfo");
        /// <summary>
        /// Read from the incoming request when the page object is constructed. It is null when the
        /// browser sent no spinfo cookie.
        /// </summary>
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;

        protected void Page_Load(object sender, EventArgs e)
        {

            sms.sppanelcookies();

            if (!IsPostBack)
            {
        

                loadtasks();
             
            }
        }



        public void dbconn()
        {
            // Each call replaces con with a newly opened connection, so every caller closes it
            // when done.
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }


        void loadtasks()
        {
            try
            {
                lvactask.Items.Clear();
                dbconn();

                using (var scom = new SqlCommand())            
                {
                    // Without an ORDER BY, the database decides which five matching rows come
                    // back.
                    scom.CommandText = "SELECT top 5 * FROM bookedpackage WHERE bookingstatus='Delivered' and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode and spmob=@mob )";
                    // If the cookie or its mob value is missing, this line throws. The empty catch
                    // below then leaves the list cleared and unbound.
                    scom.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"].Trim()));
                    scom.Connection = con;

                    using (SqlDataAdapter sda = new SqlDataAdapter(scom))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvactask.DataSource = dt;
                        lvactask.DataBind();
                       
                    }
                }

                  con.Close();
            }
            catch (Exception)
            {
            }

        }



    }
}
