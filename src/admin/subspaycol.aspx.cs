/*
 * Lists pending subscription cash collections and, when opened with exe=view plus colid and
 * dboymob query values, shows that collection's details. Saving passes the two query keys to the
 * prcpayments procedure with exetype insert and reloads the page. The methods share the con, com
 * and dr fields.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Cosmetics.admin
{
    public partial class subspaycol : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;

        protected void Page_Load(object sender, EventArgs e)
        {
          sms.chkcookies();
            if (!Page.IsPostBack)
            {
                loadcashcollect();
                getdata();
            }
        }
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        /// <summary>
        /// The list view is bound by hand, so after the pager moves to the new start row it has to
        /// be rebound to show that page.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager pager;
            pager = (DataPager)lvaccashcollect.FindControl("DataPager1");
            pager.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadcashcollect();
        }
        private void loadcashcollect()
        {
            try
            {
                this.lvaccashcollect.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Only rows with amtstatus Pending appear, newest first by sl; on any
                    // exception the list is simply left empty.
                    cmd.CommandText = "SELECT * from subscriptioncollect where amtstatus='Pending' order by sl desc ";
                    cmd.Connection = con;
                    {

                        using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            sda.Fill(dt);
                            lvaccashcollect.DataSource = dt;
                            lvaccashcollect.DataBind();

                        }
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {
            }
        }
        private void getdata()
        {
            // A missing key becomes an empty string through ??, so no row matches and the boxes
            // stay blank; the amount box shows the cr column.
            if (Request.QueryString["exe"] == "view")
            {
                dbconn();
                com = new SqlCommand("select * from subscriptioncollect where colid=@colid and dboymob=@dboymob", con);
                com.Parameters.AddWithValue("@colid", Convert.ToString(Request.QueryString["colid"]) ?? string.Empty);
                com.Parameters.AddWithValue("@dboymob", Convert.ToString(Request.QueryString["dboymob"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    txtdboy.Text = Convert.ToString(dr["dboyname"]).Trim();
                    txtdboymob.Text = Convert.ToString(dr["dboymob"]).Trim();
                    txtpackage.Text = Convert.ToString(dr["packagename"]).Trim();
                    txtamount.Text = Convert.ToString(dr["cr"]).Trim();
                }
                dr.Close();
                con.Close();
            }
        }
        /// <summary>
        /// Only the two query keys are sent, not the form fields; Trim on a missing key throws
        /// because Convert.ToString returns null for it.
        /// </summary>
        protected void btsave(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com = new SqlCommand();
            com = new SqlCommand("prcpayments", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@dboymob ", Convert.ToString(Request.QueryString["dboymob"]).Trim());
            com.Parameters.AddWithValue("@colid ", Convert.ToString(Request.QueryString["colid"]).Trim());
            com.Parameters.AddWithValue("@exetype ", "insert");
            com.ExecuteNonQuery();
            con.Close();
            Response.Redirect("subspaycol.aspx");
        }
    }
}
