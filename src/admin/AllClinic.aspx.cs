/*
 * Code-behind for an admin page that lists clinic rows from the Clinic table in a paged ListView,
 * filters them by name, and deletes one clinic through the ManageClinic stored procedure. Deletion
 * takes two requests: a link carrying exe=delete and an id in the query string reveals a
 * confirmation panel, and that panel's Delete button then reads the same id and runs the
 * procedure. Search and paging both rebuild the list from the current search box text, so a page
 * change keeps the filter. Every action that changes data, and Cancel, ends with a redirect back
 * to the bare page, which resets the panel and the query string.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cosmetics.admin
{
    public partial class AllClinic : System.Web.UI.Page
    {
        /// <summary>
        /// Shared connection state used only by condb and the handlers that call it. The handlers
        /// that bind the list open their own connections.
        /// </summary>
        String cs;
        SqlConnection conn;
        SqlCommand cmd;
        SqlDataReader dr;
        /// <summary>
        /// Opens the shared conn from the "cs" connection string. Any exception is caught here, so
        /// a failure leaves conn unopened without reaching the caller.
        /// </summary>
        private void condb()
        {
            try
            {
                cs = ConfigurationManager.ConnectionStrings["cs"].ToString();
                conn = new SqlConnection(cs);
                conn.Open();
            }

            catch (Exception ex)
            {


            }

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before any binding on every request, including postbacks.
            sms.chkcookies();
            // Binding only on the first request keeps a postback from replacing the list that the
            // search or paging handlers are about to rebind.
            if (!IsPostBack)
            {
                BindListView();
                loadbyqs();
            }
        }
        private void loadbyqs()
        {
            // The confirmation panel appears only when the query string asks for delete mode. The
            // id itself is read later, in btnDelete_Click1.
            if (Request.QueryString["exe"] == "delete")
            {
                divdw.Visible = true;
            }

        }
        private void BindListView()
        {
            // The SqlDataAdapter opens and closes its connection itself during Fill, so conn is
            // never opened explicitly here.
            string connectionString = ConfigurationManager.ConnectionStrings["cs"].ConnectionString;

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand("select * from Clinic", conn))
                {
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvClinic.DataSource = dt;
                        lvClinic.DataBind();
                    }
                }
            }
        }


        protected void btnCancel_Click(object sender, EventArgs e)
        {
            divdw.Visible = false;
            // The redirect drops exe=delete from the URL, so the panel stays hidden on the
            // reloaded page.
            Response.Redirect("AllClinic.aspx");
        }

        protected void btnDelete_Click1(object sender, EventArgs e)
        {

            // A missing id converts to 0, and non-numeric text throws FormatException before any
            // database call.
            int sl = Convert.ToInt32(Request.QueryString["id"]);


            using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["cs"].ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand("ManageClinic", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@exe", "DELETE");
                    cmd.Parameters.AddWithValue("@SL", sl);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            // The message is kept in session so it outlives the redirect that follows.
            Session["emsg"] = "Clinic Succesfully Deleted ";
            Response.Redirect("AllClinic.aspx");

        }

        protected string GetBadgeClass(string status)
        {
            // Only the exact string "Inactive" gets the red badge. Any other value, including null
            // or other casing, gets the green one.
            if (status == "Inactive")
                return "badge rounded-pill bg-danger w-100";
            else
                return "badge rounded-pill bg-success w-100";
        }
        protected void btnsearch_Click(object sender, EventArgs e)
        {

            try
            {

                condb();
                using (SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["cs"].ConnectionString))
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT  * from Clinic where ClinicName like @search ", conn))
                    {
                        // The search text is wrapped in % wildcards, so "der" matches "Derma
                        // Care". An empty box becomes "%%", which matches every row with a
                        // non-null name.
                        cmd.Parameters.AddWithValue("@search", "%" + txtsearchname.Text + "%");
                        using (SqlDataAdapter sda = new SqlDataAdapter())
                        {
                            cmd.Connection = conn;
                            sda.SelectCommand = cmd;
                            using (DataTable dt = new DataTable())
                            {
                                sda.Fill(dt);
                                lvClinic.DataSource = dt;
                                lvClinic.DataBind();
                            }
                        }
                    }
                }
                conn.Close();


            }
            catch (Exception ee)
            {
                // Any failure is shown in the page title instead of being rethrown.
                this.Title = (ee.Message + "listload2859865632145");
            }

        }

        protected void btnaddingnewitem_Click(object sender, EventArgs e)
        {
            Response.Redirect("createClinic.aspx");

        }
        /// <summary>
        /// Moves the pager to the requested page without binding, then rebinds from the database so
        /// the ListView shows the rows for that page.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            ((DataPager)lvClinic.FindControl("DataPager1")).SetPageProperties(e.StartRowIndex,
            e.MaximumRows, false);
            lvClinic.Items.Clear();
            condb();
            using (SqlCommand cmd = new SqlCommand())
            {
                // Paging repeats the search filter but, unlike the search button, sorts by SL
                // ascending. Row order can therefore change between a search and the next page
                // change.
                cmd.CommandText = "SELECT distinct * from Clinic where ClinicName like @search order by SL asc ";
                cmd.Parameters.AddWithValue("@search", "%" + txtsearchname.Text + "%");
                cmd.Connection = conn;
                using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                {
                    DataTable lv = new DataTable();
                    sda.Fill(lv);
                    lvClinic.DataSource = lv;
                    lvClinic.DataBind();
                }
            }
            conn.Close();
        }
    }
}
