/*
 * Admin page code-behind for the testmaster table: it lists and searches tests, and it inserts,
 * updates or deletes one through the stored procedure sp_manage_testmaster. On first load the
 * query string sets the mode. exe=edit with sl loads that row into the form and swaps the insert
 * button for the update button, while exe=delete reveals the confirmation panel. Each write sends
 * every form field with an exetype of INSERT, UPDATE or DELETE, stores a message in
 * Session["smsg"] and redirects to the bare page, which reloads the full list. Reads share the con
 * field that dbconn opens, while writes open a local connection inside a using block.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
namespace Cosmetics.admin
{
    public partial class testmaster : System.Web.UI.Page
    {

        /// <summary>
        /// Used by dbconn, loadbyQS and the list loaders. The write handlers declare their own
        /// local con and com, which hide these fields.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is read.
            sms.chkcookies();
            if (!IsPostBack)
            {
                loadalltest();
                loadbyQS();
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            divdw.Visible = false;
            // Redirecting to the page without its query string leaves delete mode, so the
            // confirmation panel does not come back.
            Response.Redirect("testmaster.aspx");
        }

        protected void btnDelete_Click1(object sender, EventArgs e)
        {
            using (SqlConnection con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"])))
            {
                SqlCommand com = new SqlCommand("sp_manage_testmaster", con);
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddWithValue("@exetype", "DELETE");
                // sl must be present in the query string: Trim on a missing value throws before
                // the connection opens.
                com.Parameters.AddWithValue("@testid", Request.QueryString["sl"].Trim());
                // The procedure receives all fields even for DELETE, and exetype selects the
                // action.
                com.Parameters.AddWithValue("@testname", txttestname.Text.Trim());
                com.Parameters.AddWithValue("@testdescription", txttestdescription.Text.Trim());
                com.Parameters.AddWithValue("@testshort", txttestshortname.Text.Trim());
                com.Parameters.AddWithValue("@status", ddstatus.SelectedItem.Text);
                con.Open();
                com.ExecuteNonQuery();
            }
            // Kept in Session so it survives the redirect that follows.
            Session["smsg"] = txttestshortname.Text + " Sucessfully  Deleted with your Consent ";
            Response.Redirect("testmaster.aspx");
        }
        void loadbyQS()
        {

            // Edit mode fills the form from the row whose sl matches. With several matches the
            // last one read wins, and with none the form stays empty while still switching to the
            // update button.
            if (Request.QueryString["exe"] == "edit")
            {
                dbconn();
                string query = "select * from testmaster where sl=@sl";
                com = new SqlCommand(query, con);
                com.Parameters.AddWithValue("@sl", Request.QueryString["sl"] ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    txttestname.Text = Convert.ToString(dr["testname"]);
                    txttestdescription.Text = Convert.ToString(dr["testdescription"]);
                    txttestshortname.Text = Convert.ToString(dr["testshort"]);
                    // Setting Text on the dropdown selects the item whose value equals the stored
                    // status.
                    ddstatus.Text = Convert.ToString(dr["status"]);
                }
                dr.Close();
                con.Close();
                btnsuccess.Visible = false;
                // On postback the URL keeps sl, so btnupdate_Click updates the same row that was
                // loaded here.
                btnupdate.Visible = true;
            }

            if (Request.QueryString["exe"] == "delete")
            {
                // Delete mode only reveals the panel. The form fields stay empty, so btnDelete
                // sends blank name, description and short name along with sl.
                divdw.Visible = true;

            }


        }
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }


        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            var dpCtrl = this.lvacuserbill.FindControl("DataPager1") as DataPager;
            // Passing false stops the pager from binding itself. loadalltest rebinds the full
            // list, so paging after a search shows all tests again.
            dpCtrl.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadalltest();
        }


        /// <summary>
        /// Errors are swallowed and leave the list empty.
        /// </summary>
        void loadalltest()
        {
            try
            {
                lvacuserbill.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Every test, highest sl first.
                    cmd.CommandText = "SELECT * from testmaster  order by sl desc ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();


                        sda.Fill(dt);


                        lvacuserbill.DataSource = dt;
                        lvacuserbill.DataBind();
                    }
                }
                con.Close();

            }
            catch (Exception)
            {
                // Closes the connection that the try left open when a later step threw.
                con.Close();

            }
        }


        protected void btnsuccess_Click(object sender, EventArgs e)
        {
            using (SqlConnection con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"])))
            {
                SqlCommand com = new SqlCommand("sp_manage_testmaster", con);
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddWithValue("@exetype", "INSERT");
                // On INSERT no existing row is named, so testid goes as DBNull. The other fields
                // are built as in UPDATE and DELETE.
                com.Parameters.AddWithValue("@testid", DBNull.Value);
                com.Parameters.AddWithValue("@testname", txttestname.Text.Trim());
                com.Parameters.AddWithValue("@testdescription", txttestdescription.Text.Trim());
                com.Parameters.AddWithValue("@testshort", txttestshortname.Text.Trim());
                // The visible item text is sent as status, while loadbyQS selects by item value.
                // The two agree only where an item's text and value match.
                com.Parameters.AddWithValue("@status", ddstatus.SelectedItem.Text);
                con.Open();
                com.ExecuteNonQuery();
            }
            Session["smsg"] = txttestshortname.Text + " Sucessfully  Inserted . ";
            Response.Redirect("testmaster.aspx");

        }
        protected void btnupdate_Click(object sender, EventArgs e)
        {
            using (SqlConnection con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"])))
            {
                SqlCommand com = new SqlCommand("sp_manage_testmaster", con);
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddWithValue("@exetype", "UPDATE");
                // sl comes from the edit URL, which the postback keeps.
                com.Parameters.AddWithValue("@testid", Request.QueryString["sl"].Trim());
                com.Parameters.AddWithValue("@testname", txttestname.Text.Trim());
                com.Parameters.AddWithValue("@testdescription", txttestdescription.Text.Trim());
                com.Parameters.AddWithValue("@testshort", txttestshortname.Text.Trim());
                com.Parameters.AddWithValue("@status", ddstatus.SelectedItem.Text);
                con.Open();
                com.ExecuteNonQuery();
            }
            Session["smsg"] = txttestshortname.Text + " Sucessfully  Updated with New Data . ";
            Response.Redirect("testmaster.aspx");
        }

        protected void btnsearch_Click(object sender, EventArgs e)
        {
            try
            {
                lvacuserbill.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Matches the exact short name, or a name holding the text as a whole word,
                    // e.g. "skin" matches "dry skin test" and "skin test".
                    cmd.CommandText = "SELECT * from testmaster where testshort=@search or  (' ' + testname + ' ') like '% ' + @search + ' %'  order by sl desc ";
                    // The text is not trimmed, so a trailing space becomes part of the whole-word
                    // pattern: "skin " needs two spaces after the word. Characters such as % and _
                    // in the text act as LIKE wildcards.
                    cmd.Parameters.AddWithValue("@search", txtsearchtest.Text ?? string.Empty);
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();


                        sda.Fill(dt);


                        lvacuserbill.DataSource = dt;
                        lvacuserbill.DataBind();
                    }
                }
                con.Close();

            }
            catch (Exception)
            {
                // Closes the connection that the try left open when filling or binding threw. The
                // list stays cleared.
                con.Close();

            }
        }
    }
}
