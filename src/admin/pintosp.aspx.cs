/*
 * Maintains the rows of the pintosp table, which pair a pincode with a service provider. Dropdowns
 * are filled from active providers and active pincodes, and a paged list shows existing rows
 * newest first. Insert, update and delete go through the prcpintosp stored procedure, chosen by
 * @exetype. With exe=edit or exe=delete and a ptospid in the query string, showdata loads that row
 * into the form and swaps Button2 for Button3 or Button4. Each action redirects to the page
 * without a query string.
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
    public partial class pintosp : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by showdata and the save, update and delete handlers, each of which opens and
        /// closes its own connection.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;

        /// <summary>
        /// The dropdowns are filled before showdata runs because showdata writes into their
        /// selected items. All of this happens only on the first request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            Cosmetics.admin.sms.chkcookies();
            if (!IsPostBack)
            {

                loadpSP();
                loadpin();
                loadpincode();
                showdata();

            }
        }

        /// <summary>
        /// Opens a new connection from the "cs" connection string into con; the caller closes it.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        /// <summary>
        /// Passes the new start row and page size to the pager inside lvacpin, then rebinds so the
        /// chosen page is shown.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager pager1 = lvacpin.FindControl("DataPager1") as DataPager;
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadpin();
        }

        /// <summary>
        /// Binds all pintosp rows, ordered by sl descending, to lvacpin; any exception is caught
        /// and discarded, which leaves the list empty.
        /// </summary>
        private void loadpin()
        {

            try
            {
                lvacpin.Items.Clear();
                dbconn();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from pintosp order by sl desc ";

                    cmd.Connection = con;

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacpin.DataSource = dt;
                        lvacpin.DataBind();
                    }
                }
                con.Close();
            }

            catch (Exception ex)
            {


            }
        }

        /// <summary>
        /// Loads the row named by ptospid into the form for edit or delete mode, and shows the
        /// matching action button in place of the save button.
        /// </summary>
        private void showdata()
        {
            if (Request.QueryString["exe"] == "edit")
            {
                Button2.Visible = false;
                Button3.Visible = true;
                dbconn();
                com = new SqlCommand("select * from pintosp where ptospid=@ptospid", con);
                com.Parameters.AddWithValue("@ptospid", Convert.ToString(Request.QueryString["ptospid"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                    drpsp.SelectedItem.Value = Convert.ToString(dr["spid"]).Trim();
                    drpsp.SelectedItem.Text = Convert.ToString(dr["spname"]).Trim();
                    drppincode.SelectedItem.Text = Convert.ToString(dr["pincode"]).Trim();

                }
                dr.Close();
                con.Close();
            }

            if (Request.QueryString["exe"] == "delete")
            {
                Button2.Visible = false;
                Button4.Visible = true;
                loadpSP();
                loadpincode();
                dbconn();
                com = new SqlCommand("select * from pintosp where ptospid=@ptospid", con);
                com.Parameters.AddWithValue("@ptospid", Convert.ToString(Request.QueryString["ptospid"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                    // This selection by provider name is replaced straight away by the next line,
                    // so the item whose value equals the row's spid is the one left selected.
                    drpsp.SelectedIndex = drpsp.Items.IndexOf(drpsp.Items.FindByText(Convert.ToString(dr["spname"]).Trim()));
                    drpsp.SelectedIndex = drpsp.Items.IndexOf(drpsp.Items.FindByValue(Convert.ToString(dr["spid"]).Trim()));
                    drppincode.SelectedItem.Text = Convert.ToString(dr["pincode"]).Trim();
                }
                dr.Close();
                con.Close();
            }
        }
        protected void btsave(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpintosp", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ptospid ", "0");
            cmd.Parameters.AddWithValue("@spid ", Convert.ToString(drpsp.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@spname ", Convert.ToString(drpsp.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@pincode ", Convert.ToString(drppincode.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());

            cmd.Parameters.AddWithValue("@exetype ", "insert");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("pintosp.aspx");
        }

        protected void btupdate(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpintosp", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ptospid ", Convert.ToString(Request.QueryString["ptospid"]));
            cmd.Parameters.AddWithValue("@spid ", Convert.ToString(drpsp.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@spname ", Convert.ToString(drpsp.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@pincode ", Convert.ToString(drppincode.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());

            cmd.Parameters.AddWithValue("@exetype ", "update");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("pintosp.aspx");
        }

        protected void delete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpintosp", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ptospid ", Convert.ToString(Request.QueryString["ptospid"]));
            cmd.Parameters.AddWithValue("@spid ", Convert.ToString(drpsp.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@spname ", Convert.ToString(drpsp.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@pincode ", Convert.ToString(drppincode.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());

            cmd.Parameters.AddWithValue("@exetype ", "delete");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("pintosp.aspx");
        }

        /// <summary>
        /// Binds the active service providers, with spname as the text and spid as the value, using
        /// its own connection that the using block disposes. Nothing is loaded on postbacks.
        /// </summary>
        public void loadpSP()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!IsPostBack)
            {

                using (con)
                {

                    using (SqlCommand cmd = new SqlCommand("select * from serviceprovider where spstatus='Active' "))
                    {

                        cmd.CommandType = CommandType.Text;

                        cmd.Connection = con;

                        con.Open();

                        drpsp.DataSource = cmd.ExecuteReader();

                        drpsp.DataTextField = "spname";

                        drpsp.DataValueField = "spid";

                        drpsp.DataBind();

                        con.Close();
                    }

                }
                // Adds the placeholder with value "0" at index 0, after the bound providers.
                drpsp.Items.Insert(0, new ListItem(" Service Provider", "0"));

            }
        }
        /// <summary>
        /// Binds the active pincodes and uses the pincode column as both text and value. Nothing is
        /// loaded on postbacks.
        /// </summary>
        public void loadpincode()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!IsPostBack)
            {

                using (con)
                {

                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM  addpincode where pinstatus='Active'"))
                    {

                        cmd.CommandType = CommandType.Text;

                        cmd.Connection = con;

                        con.Open();

                        drppincode.DataSource = cmd.ExecuteReader();

                        drppincode.DataTextField = "pincode";

                        drppincode.DataValueField = "pincode";

                        drppincode.DataBind();

                        con.Close();
                    }

                }
                // Adds the placeholder with value "0" at index 0, after the bound pincodes.
                drppincode.Items.Insert(0, new ListItem("Select Pincode", "0"));

            }
        }
    }
}
