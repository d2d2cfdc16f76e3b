/*
 * Shows one booking to a service provider. On every request, postbacks included, getdata looks up
 * the row matching the bookid, userid and packageid query-string values and copies its fields into
 * labels. The row is returned only when its pincode is mapped to the provider's mob in pintosp.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace Cosmetics.SP
{
    public partial class viewcompletedtask : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        HttpCookie spinfo = new HttpCookie("spinfo");
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        protected void Page_Load(object sender, EventArgs e)
        {
            Cosmetics.admin.sms.sppanelcookies();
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
            com = new SqlCommand("select * from bookedpackage where bookid=@bookid and " +
                "userid=@userid " +
                "and packageid=@packageid and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode and spmob=@mob)", con);
            // A missing query-string key or cookie value is sent as an empty string, which matches
            // no row whose id is non-empty.
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"]) ?? "");
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? "");
            dr = com.ExecuteReader();
            // Each row overwrites the labels, so the last row read wins; with no match the labels
            // keep their markup text.
            while (dr.Read())
            {
                lblstatus.Text = Convert.ToString(dr["bookingstatus"]);
                lbluserna.Text = Convert.ToString(dr["username"]);
                lbltaskna.Text = Convert.ToString(dr["packagename"]);
                lblmob.Text = Convert.ToString(dr["mob"]);
                lblpin.Text = Convert.ToString(dr["pincode"]);
                lbladd.Text = Convert.ToString(dr["useradd"]);
            }
            dr.Close();
            con.Close();

        }
        
    }

}
