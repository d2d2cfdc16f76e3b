/*
 * Service provider home page. On first load, it shows two counts for bookings in the provider's
 * pincodes: Delivered, and Processing or Complete. It also lists up to five Pending bookings that
 * match both a mapped pincode and a mapped service. The passcode dialog shows when the query
 * string has exe=pass. Button1 stores the typed passcode for the provider and reloads without that
 * query value. Every query keys on the mob value of the spinfo cookie, and each method opens and
 * closes its own connection through dbconn.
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
    public partial class dashboard : System.Web.UI.Page
    {
        HttpCookie spinfo = new HttpCookie("spinfo");
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        protected void Page_Load(object sender, EventArgs e)
        {

            // Runs on every request, including postbacks, before any data is loaded.
            sms.sppanelcookies();

            if (!IsPostBack)
            {
                // getdata and loadtasks each open and close con themselves, so they share no open
                // connection or reader.
                getdata();

                loadtasks();
                passcodemodal();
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

                using (var scom = new SqlCommand())
                {
                    // A Pending booking is listed only when its pincode is mapped to the provider
                    // in pintosp and its serviceid is mapped in servicetosp, where spid is
                    // compared with the same mobile value. A booking in a mapped pincode for an
                    // unmapped service is therefore left out here but still counted as Pending on
                    // the master page.
                    scom.CommandText = "SELECT top 5 * FROM bookedpackage WHERE bookingstatus='Pending' and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode and spmob=@mob ) and EXISTS (SELECT serviceid FROM servicetosp WHERE servicetosp.serviceid = bookedpackage.serviceid and spid=@mob )";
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

        void getdata()
        {
            dbconn();

            
            // COUNT always yields exactly one row, so the label shows "0" when no booking matches.
            com = new SqlCommand("SELECT ISNULL(COUNT(sl),0) as bal FROM bookedpackage WHERE bookingstatus='Delivered' and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode and spmob=@mob )", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"].Trim()));
            // Unlike loadtasks, getdata has no catch. A missing cookie or a database error here
            // ends the request with an exception.
            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lbltotdelivered.Text = Convert.ToString(dr["bal"]);
            }
            dr.Close();
            // Processing and Complete bookings are counted together as running tasks.
            com = new SqlCommand("SELECT ISNULL(COUNT(sl),0) as baldas FROM bookedpackage WHERE (bookingstatus='Processing' or bookingstatus='Complete') and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode and spmob=@mob )", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lblrunning.Text = Convert.ToString(dr["baldas"]);
            }
            dr.Close();
            con.Close();
        }




        void passcodemodal()
        {
            // Any value other than exactly "pass", including a missing exe key, hides the dialog.
            if (Convert.ToString(Request.QueryString["exe"]) == "pass")
            {
                divpassmodal.Visible = true;
            }
            else
            {
                divpassmodal.Visible = false;
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            dbconn();
            com = new SqlCommand("update serviceprovider set passcode =@passcode where spmob=@mob", con);
            // The passcode is stored trimmed, matching the trimmed comparison on the otp page.
            com.Parameters.AddWithValue("@passcode", txtpasscode.Text.Trim());
            // A missing mob key is sent as an empty string rather than null.
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"]) ?? "");
            com.ExecuteNonQuery();
            con.Close();
            // Redirecting to the bare page drops exe=pass, so the dialog is hidden after saving.
            Response.Redirect("dashboard.aspx");
        }
    }
}
