/*
 * Lists the bookings a service provider can take. After the panel cookie check, the first request
 * queries pending bookedpackage rows and binds them to lvactask. The provider is identified only
 * by the mob value of the spinfo request cookie.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace Cosmetics.SP
{
    public partial class tasks : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        HttpCookie spinfo = new HttpCookie("spinfo");
        /// <summary>
        /// Read when the page object is built, so a missing cookie leaves this null.
        /// </summary>
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        protected void Page_Load(object sender, EventArgs e)
        {
            Cosmetics.admin.sms.sppanelcookies();
            if (!IsPostBack)
            {
                loadtasks();
            }
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        void loadtasks()
        {
            try
            {
                lvactask.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // A pending booking is listed only when its pincode maps to this provider in
                    // pintosp and its serviceid maps in servicetosp, both matched on the same mob
                    // value.
                    cmd.CommandText = "SELECT * FROM bookedpackage WHERE bookingstatus='Pending' " + "and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode " + "and spmob=@mob ) " + "and EXISTS (SELECT serviceid FROM servicetosp WHERE servicetosp.serviceid = bookedpackage.serviceid " + "and spid=@mob )";
                    cmd.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"].Trim()));


                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvactask.DataSource = dt;
                        lvactask.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {
                // Errors are not rethrown; the connection is closed and the page renders without
                // rows.
                con.Close();


            }
        }
    }
}
