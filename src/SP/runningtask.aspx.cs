/*
 * Lists every booking with status Processing or Complete whose pincode is mapped to the signed-in
 * provider's mobile from the spinfo cookie. The list is bound on first load only, while
 * sms.sppanelcookies runs on every request.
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
    public partial class runningtask : System.Web.UI.Page
    {
        HttpCookie spinfo = new HttpCookie("spinfo");
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;

        protected void Page_Load(object sender, EventArgs e)
        {

            sms.sppanelcookies();

            if (!IsPostBack)
            {



                loadrunningtasks();

            }
        }

    

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }


        void loadrunningtasks()
        {
            try
            {
                lvacrunningtask.Items.Clear();
                dbconn();

                using (var scom = new SqlCommand())
                {
                    // There is no TOP limit, and the condition matches the running count on the
                    // dashboard and master page, so the list length equals that count.
                    scom.CommandText = "SELECT * FROM bookedpackage WHERE (bookingstatus='Processing' or bookingstatus='Complete') and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode and spmob=@mob )";
                    // A missing cookie or mob value throws here. The empty catch then leaves the
                    // list cleared and unbound.
                    scom.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"].Trim()));
                    scom.Connection = con;

                    using (SqlDataAdapter sda = new SqlDataAdapter(scom))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacrunningtask.DataSource = dt;
                        lvacrunningtask.DataBind();
                        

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
