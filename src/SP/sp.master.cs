/*
 * Master page for the provider pages. On every load, including postbacks, it fills the header with
 * the provider's name and mobile. It also shows three booking counts within the provider's
 * pincodes: Delivered, Pending, and Processing or Complete. All four queries share one connection
 * in sequence, with each reader closed before the next ExecuteReader.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;


namespace Cosmetics.SP
{
    public partial class sp : System.Web.UI.MasterPage
    {
        HttpCookie spinfo = new HttpCookie("spinfo");
        /// <summary>
        /// There is no null check on this cookie, so a request without spinfo throws at the first
        /// use of Values in getdata.
        /// </summary>
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        protected void Page_Load(object sender, EventArgs e)
        {
            getdata();
        }

       




        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }


        void getdata()
        {
            dbconn();
            com = new SqlCommand("select spname from serviceprovider where spmob=@mob and spstatus ='Active'", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"]) ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                // The name and mobile labels are set only when an Active provider row matches;
                // otherwise they keep their markup text.
                lblspname.Text = Convert.ToString(dr["spname"]).Trim();
                lblspmob.Text = Convert.ToString(spinforeq.Values["mob"].Trim());
               
            }
            dr.Close();
            com = new SqlCommand("SELECT ISNULL(COUNT(sl),0) as bal FROM bookedpackage WHERE bookingstatus='Delivered' and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode and spmob=@mob )", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lblcomptask.Text = Convert.ToString(dr["bal"]);
            }
            dr.Close();
            // This Pending count matches on pincode only. It can be larger than the dashboard's
            // Pending list, which also requires a service mapping.
            com = new SqlCommand("SELECT ISNULL(COUNT(sl),0) as bal FROM bookedpackage WHERE bookingstatus='Pending' and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode and spmob=@mob )", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lbltottask.Text = Convert.ToString(dr["bal"]);
            }
            dr.Close();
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
    }
}
