/*
 * Shows a single clinictest row chosen by the id in the query string: its name, the discount
 * column as the price, and its description. It then looks up the owning clinic's Whatsapp value
 * into a hidden field. Both lookups run on the first GET only. They share one connection and must
 * run in this order, because the second query reads the clinicid that the first one stored in
 * hfclinicid.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using Cosmetics.admin;


namespace Cosmetics.app
{
    public partial class testdetail : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                showdata();
            }
        }

        private void showdata()
        {
            dbconn();
            com = new SqlCommand("select * from clinictest where sl=@id", con);
            com.Parameters.AddWithValue("@id", Convert.ToString(Request.QueryString["id"]));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lbltestname.Text = Convert.ToString(dr["testname"]);
                // The price label shows the discount column, not a separate price column.
                lblprice.Text = Convert.ToString(dr["discount"]);
                lbltestsdescription.Text = Convert.ToString(dr["testdescription"]);
                // Kept in a hidden field so it survives postbacks and feeds the clinic query
                // below.
                hfclinicid.Value = Convert.ToString(dr["clinicid"]);
            }
            dr.Close();

            // Depends on hfclinicid having been set by the first reader; if no test matched, it is
            // still empty here.
            com = new SqlCommand("select * from clinic where sl=@clinicid", con);
            com.Parameters.AddWithValue("@clinicid", Convert.ToString(hfclinicid.Value));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                // Stored in a hidden field rather than a label; if several clinic rows match, the
                // last one wins.
                hfwhatsappnumber.Value = Convert.ToString(dr["Whatsapp"]);
            }
            dr.Close();

            con.Close();
        }

        protected void btbook_Click(object sender, EventArgs e)
        {
            
        }
    }
}
