/*
 * Maintains the rows of the pintopackage table, which pair a pincode with a package. Dropdowns are
 * filled from active packages and active pincodes, and a paged list shows existing rows newest
 * first. Insert, update and delete all go through the prcpintopackage stored procedure, chosen by
 * the @exetype value. With exe=edit or exe=delete and a ptopid in the query string, showdata loads
 * that row into the form and swaps Button2 for Button3 or Button4. Each action ends by redirecting
 * to the page without a query string.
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
    public partial class pintopackage : System.Web.UI.Page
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
        /// selected items. All of this happens only on the first request; the button handlers then
        /// post back and read the selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            Cosmetics.admin.sms.chkcookies();
            if (!IsPostBack)
            {
              
                loadpackage();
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
        /// Binds all pintopackage rows, ordered by sl descending, to lvacpin; any exception is
        /// caught and discarded, which leaves the list empty.
        /// </summary>
        private void loadpin()
        {

            try
            {
                lvacpin.Items.Clear();
                dbconn();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from pintopackage order by sl desc ";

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
        /// Loads the row named by ptopid into the form for edit or delete mode, and shows the
        /// matching action button in place of the save button.
        /// </summary>
        private void showdata()
        {
            if (Request.QueryString["exe"] == "edit")
            {
                Button2.Visible = false;
                Button3.Visible = true;
                loadpackage();
                dbconn();
                com = new SqlCommand("select * from pintopackage where ptopid=@ptopid",con);
                com.Parameters.AddWithValue("@ptopid", Convert.ToString(Request.QueryString["ptopid"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                    drppackage.SelectedItem.Text = Convert.ToString(dr["packagename"]).Trim();
                    drppackage.SelectedItem.Value = Convert.ToString(dr["packageid"]).Trim();
                    drppincode.SelectedItem.Text = Convert.ToString(dr["pincode"]).Trim();
                 
                }
                dr.Close();
                con.Close();
            }

            if (Request.QueryString["exe"] == "delete")
            {
                Button2.Visible = false;
                Button4.Visible = true;
                dbconn();
                com = new SqlCommand("select * from pintopackage where ptopid=@ptopid", con);
                com.Parameters.AddWithValue("@ptopid", Convert.ToString(Request.QueryString["ptopid"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while(dr.Read())
                {
                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                    // Selects the package item whose value equals the row's packageid.
                    drppackage.SelectedIndex = drppackage.Items.IndexOf(drppackage.Items.FindByValue(Convert.ToString(dr["packageid"]).Trim()));
                    drppackage.SelectedItem.Text = Convert.ToString(dr["packagename"]).Trim();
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
            cmd = new SqlCommand("prcpintopackage", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ptopid ", "0");
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(drppackage.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(drppackage.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@pincode ", Convert.ToString(drppincode.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());

            cmd.Parameters.AddWithValue("@exetype ", "insert");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("pintopackage.aspx");
        }

        protected void btupdate(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpintopackage", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ptopid ", Convert.ToString(Request.QueryString["ptopid"]));
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(drppackage.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(drppackage.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@pincode ", Convert.ToString(drppincode.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());

            cmd.Parameters.AddWithValue("@exetype ", "update");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("pintopackage.aspx");
        }

        protected void delete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpintopackage", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ptopid ", Convert.ToString(Request.QueryString["ptopid"]));
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(drppackage.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(drppackage.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@pincode ", Convert.ToString(drppincode.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());

            cmd.Parameters.AddWithValue("@exetype ", "delete");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("pintopackage.aspx");
        }

        /// <summary>
        /// Builds its own connection instead of calling dbconn, and the using block disposes it.
        /// The open reader is bound straight to the dropdown, so it has to stay open until DataBind
        /// has read it. Nothing is loaded on postbacks.
        /// </summary>
        public void loadpackage()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!IsPostBack)
            {

                using (con)
                {

                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM  packages where packagestatus='Active' "))
                    {

                        cmd.CommandType = CommandType.Text;

                        cmd.Connection = con;

                        con.Open();

                        drppackage.DataSource = cmd.ExecuteReader();

                        drppackage.DataTextField = "packagename";

                        drppackage.DataValueField = "packageid";

                        drppackage.DataBind();

                        con.Close();
                    }

                }
                // The placeholder goes in at index 0 after binding, with value "0". For example,
                // two active packages give three items, with "Select Package" first.
                drppackage.Items.Insert(0, new ListItem("Select Package", "0"));

            }
        }
        /// <summary>
        /// Binds the active pincodes and uses the pincode column as both text and value, so
        /// SelectedValue and SelectedItem.Text match for every bound item. Nothing is loaded on
        /// postbacks.
        /// </summary>
        public void loadpincode()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!IsPostBack)
            {

                using (con)
                {

                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM  addpincode where pinstatus='Active' "))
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
                // Adds the placeholder with value "0" at index 0, after the bound items.
                drppincode.Items.Insert(0, new ListItem("Select Pincode", "0"));

            }
        }
    }
}
