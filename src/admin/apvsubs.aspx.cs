/*
 * Lists subscriptions whose status is Approved, Cooling, Active or Deactive, newest first. On a
 * first request with exe=view, it fills a details panel from the subscription row and its
 * subscriptioncollect row. The subscriptionid and userid in the query string select both rows, and
 * the shared connection and reader fields are reused for the two queries in turn.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data.SqlTypes;
using System.Data;

namespace Cosmetics.admin
{
    public partial class apvsubs : System.Web.UI.Page
    {
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;
        /// <summary>
        /// On the first request only, binds the list and then handles exe=view; sms.chkcookies runs
        /// on every request before that.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.chkcookies();
            if (!IsPostBack)
            {
                loadpackages();
                showdata();
            }
        }

        /// <summary>
        /// Opens a new connection from the "cs" string into con; the caller must close it.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        public void instadb()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["inst"]));
            con.Open();
        }

        /// <summary>
        /// Applies the pager's new start row and page size without rebinding, then reloads the data
        /// so the chosen page shows.
        /// </summary>
        protected void opc1(object sender, System.Web.UI.WebControls.PagePropertiesChangingEventArgs e)
        {
            ((System.Web.UI.WebControls.DataPager)lvacpackages.FindControl("DataPager1")).SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadpackages();
        }

        private void loadpackages()
        {
           
                // Any error is swallowed after the connection is closed, which leaves the list
                // empty.
                try
                {
                    lvacpackages.Items.Clear();
                    dbconn();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = "SELECT * from subscription where substatus='Approved' or substatus='Cooling' or substatus='Active' or substatus='Deactive' order by sl desc ";
                        cmd.Connection = con;
                        using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            sda.Fill(dt);
                            lvacpackages.DataSource = dt;
                            lvacpackages.DataBind();
                        }
                    }
                    con.Close();
                }
                catch(Exception)
                {
                    con.Close();
                  
                }
        }

       
        private void showdata()
        {
            // Shows the modal and fills its labels. If no row matches, the labels keep their
            // markup text.
            if (Request.QueryString["exe"] == "view")
            {
                divmodal.Visible = true;
                dbconn();
                com = new SqlCommand("select * from subscription where subscriptionid=@subscriptionid and userid=@userid", con);
                // A missing query value becomes an empty string and matches no row.
                com.Parameters.AddWithValue("@subscriptionid", Convert.ToString(Request.QueryString["subscriptionid"]) ?? "");
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
                dr = com.ExecuteReader();
                // When several rows match, the last one's values remain.
                while (dr.Read())
                {
                    lblusername.Text = Convert.ToString(dr["username"]);
                    lblusermob.Text = Convert.ToString(dr["mob"]);
                    lblpackage.Text = Convert.ToString(dr["packagename"]);
                    lblduration.Text = Convert.ToString(dr["duration"]);
                    lblamount.Text= Convert.ToString(dr["amount"]);
                    lblstatus.Text = Convert.ToString(dr["substatus"]);
                    lblstdate.Text = Convert.ToString(dr["startdate"]);
                    lblexpdate.Text = Convert.ToString(dr["enddate"]);
                    lblpaytype.Text = Convert.ToString(dr["paytype"]);
                }
                // The first reader must close before the second command runs on the same
                // connection.
                dr.Close();
                // Adds the dboyname, dboymob and amtstatus columns from subscriptioncollect for
                // the same subscription and user.
                com = new SqlCommand("select * from subscriptioncollect where subscriptionid=@subscriptionid and userid=@userid", con);
                com.Parameters.AddWithValue("@subscriptionid", Convert.ToString(Request.QueryString["subscriptionid"]) ?? "");
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    lbldboy.Text = Convert.ToString(dr["dboyname"]);
                    lbldboymob.Text = Convert.ToString(dr["dboymob"]);
                    lblamtstatus.Text = Convert.ToString(dr["amtstatus"]);
                }
                dr.Close();
                con.Close();
            }
        }
    }
}
