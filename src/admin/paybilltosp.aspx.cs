/*
 * Lists service-provider bills from the spbilltoadmin table in three paged ListViews split by
 * amtstatus ('Pending', 'Done' and 'Waiting') and shows the summed amount of the 'Done' bills.
 * When the query string carries exe=edit, getdata fills labels for one bill and shows Button2.
 * Clicking Button2 marks the bill named by spbillid as 'Done', stores the transaction id and
 * remark, sends a message to the provider's number through sms.sendwamsg, and redirects to the
 * page without a query string. Each database method opens its own connection through dbconn into
 * the shared con field and closes it before it returns, so con, com and dr only ever hold the
 * latest query.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Cosmetics.admin
{
    public partial class paybilltosp : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by every query method, and each one overwrites them, so no method can rely on a
        /// value left here by another.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        /// <summary>
        /// Holds the result of the latest getpackage call, and is reset to "" at the start of each
        /// call.
        /// </summary>
        public string package;
        /// <summary>
        /// Holds the result of the latest getsp call, and is reset to "" at the start of each call.
        /// </summary>
        public string sp;
        /// <summary>
        /// Set by getspname on every request, postbacks included, so that Button2_Click has the
        /// provider name when it builds the message.
        /// </summary>
        private string spna;
        

        /// <summary>
        /// getspname runs before the postback check because Button2_Click is itself a postback and
        /// reads spna; the lists, the edit form and the total are built only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Cosmetics.admin.sms.chkcookies();
            getspname();
            if (!IsPostBack)
            {
                loadbill();
                getdata();
                loadbillpaid();
                loadbillnexttopay();
                paidamount();
            }
        }

        /// <summary>
        /// Opens a new connection from the "cs" connection string and puts it in con, replacing any
        /// earlier reference; the caller has to close it.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        /// <summary>
        /// Paging handler for lvacbill. It passes the new start row and page size to the pager
        /// inside the ListView without rebinding, then reloads the pending list so the chosen page
        /// is shown. Example: with 10 rows per page, going to page 3 gives StartRowIndex 20 and
        /// MaximumRows 10.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager pager1 = lvacbill.FindControl("DataPager1") as DataPager;
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadbill();
        }

        /// <summary>
        /// Loads every 'Pending' row into a DataTable and binds it to lvacbill; the pager then
        /// picks which of those rows are displayed. Any exception is caught and discarded, so the
        /// list can come out empty.
        /// </summary>
        private void loadbill()
        {
            try
            {
                // Clears the previous items before the new data is bound.
                lvacbill.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from spbilltoadmin where amtstatus='Pending' ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacbill.DataSource = dt;
                        lvacbill.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns the packagename whose packageid equals pid, or "" when no row matches; if
        /// several rows match, the last one read wins. A null pid is sent as an empty string.
        /// </summary>
        public string getpackage(string pid)
        {
            dbconn();
            package = "";
            string query = "select packagename from packages where packageid=@packageid";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@packageid", pid ?? string.Empty);
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                package = Convert.ToString(dr["packagename"]);
            }

            dr.Close();
            con.Close();
            return package;
        }

        /// <summary>
        /// Returns the spname whose spmob equals the argument, or "" when no row matches; if
        /// several rows match, the last one read wins.
        /// </summary>
        public string getsp(string spid)
        {
            dbconn();
            sp = "";
            string query = "select spname from serviceprovider where spmob=@spmob";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@spmob", spid ?? string.Empty);
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                sp = Convert.ToString(dr["spname"]);
            }

            dr.Close();
            con.Close();
            return sp;
        }

        /// <summary>
        /// Runs only for exe=edit. It reads packageid and spmob from the query string and puts the
        /// matching package and provider names into the labels.
        /// </summary>
        private void getdata()
        {
            if (Request.QueryString["exe"] == "edit")
            {
                dbconn();
                com = new SqlCommand("select packagename from packages where packageid=@packageid ", con);
                com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                { 
                   lblsericena.Text = Convert.ToString(dr["packagename"]);
                }

                // The first reader must be closed before the second command runs on the same
                // connection, because a connection can only have one open reader at a time.
                dr.Close();

                com = new SqlCommand("select spname from serviceprovider where spmob=@spmob ", con);
                com.Parameters.AddWithValue("@spmob", Convert.ToString(Request.QueryString["spmob"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    lblspna.Text = Convert.ToString(dr["spname"]);
                }

                dr.Close();
                con.Close();
                // The amount comes straight from the query string, so it is HTML-encoded before it
                // goes into the label, which renders its Text as it is.
                lblamount.Text = Server.HtmlEncode(Convert.ToString(Request.QueryString["amount"]));

                // The pay button appears only in edit mode, so Button2_Click can fire only after a
                // bill has been loaded into the form.
                Button2.Visible = true;
            }
        }

        /// <summary>
        /// The postback keeps the page's query string, so spbillid and spmob from the edit link are
        /// still available here. The update sets amtstatus to 'Done', which moves the bill from the
        /// pending list to the paid list once the page is reloaded.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            dbconn();
            com = new SqlCommand("update spbilltoadmin set amtstatus='Done', transid=@transid,remark=@remark where spbillid=@spbillid", con);
            com.Parameters.AddWithValue("@transid", txttransid.Text.Trim());
            com.Parameters.AddWithValue("@remark", txtremark.Text.Trim());
            com.Parameters.AddWithValue("@spbillid", Convert.ToString(Request.QueryString["spbillid"]) ?? string.Empty);
            com.ExecuteNonQuery();
            
            con.Close();
            // The number gets the +91 prefix, and the amount is the label text that getdata set on
            // the first request and that the postback carried over. Example: spmob 9876543210 and
            // amount 500 send to +919876543210 a message ending "bill ₹500".
            Cosmetics.admin.sms.sendwamsg("+91" + Convert.ToString(Request.QueryString["spmob"]), " Dear Service Provider " + spna.Trim() + " , Your Payment is successfully Sent to You By Admin Section , Your total amount of bill ₹" + lblamount.Text.Trim());
            // Redirecting drops the query string, so the page reloads in list mode with the lists
            // and the total recalculated.
            Response.Redirect("paybilltosp.aspx");
        }
               /// <summary>
               /// Paging handler for lvacpaydone; it works like opc1 but reloads the 'Done' list.
               /// </summary>
               protected void opc2(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager pager1 = lvacpaydone.FindControl("DataPager1") as DataPager;
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadbillpaid();
        }

        /// <summary>
        /// Binds every 'Done' bill to lvacpaydone; failures are discarded in the same way as in
        /// loadbill.
        /// </summary>
        private void loadbillpaid()
        {
            try
            {
                lvacpaydone.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from spbilltoadmin where amtstatus='Done' ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacpaydone.DataSource = dt;
                        lvacpaydone.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Paging handler for lvacnexttopay; it works like opc1 but reloads the 'Waiting' list.
        /// </summary>
        protected void opc3(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager pager1 = lvacnexttopay.FindControl("DataPager1") as DataPager;
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadbillnexttopay();
        }

        /// <summary>
        /// Binds every 'Waiting' bill to lvacnexttopay; failures are discarded in the same way as
        /// in loadbill.
        /// </summary>
        private void loadbillnexttopay()
        {
            try
            {
                lvacnexttopay.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from spbilltoadmin where amtstatus='Waiting' ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacnexttopay.DataSource = dt;
                        lvacnexttopay.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Looks up the provider name for the spmob in the query string; when no row matches, spna
        /// keeps whatever value it already had.
        /// </summary>
        private void getspname()
        {
            dbconn();
            com = new SqlCommand("select spname from serviceprovider where spmob=@spmob", con);
            com.Parameters.AddWithValue("@spmob", Convert.ToString(Request.QueryString["spmob"]) ?? string.Empty);
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                spna = Convert.ToString(dr["spname"]);
            }

            dr.Close();
            con.Close();
        }
        /// <summary>
        /// Totals the amount of all 'Done' bills and shows it in lbltotamount.
        /// </summary>
        private void paidamount()
        {
            dbconn();
            // ISNULL turns the empty-set SUM into 0, so with no paid bills the label reads "₹ 0";
            // with paid amounts of 200 and 300 it reads "₹ 500".
            com = new SqlCommand("select ISNULL(SUM(amount),0) as bal from spbilltoadmin where amtstatus='Done'", con);

            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lbltotamount.Text = "₹ " + Convert.ToString(dr["bal"]);
            }

            dr.Close();
            con.Close();
        }
    }
}
