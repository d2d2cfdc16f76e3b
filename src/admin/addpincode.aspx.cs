/*
 * Admin page that lists the addpincode table and lets an admin insert, edit or delete a pincode
 * through the prcaddpincode stored procedure. On the first GET it binds the whole table to
 * lvacpin. When the query string carries exe=edit or exe=delete with a pinid, it also fills the
 * form from that row and switches which buttons are visible. Save, update and delete each send the
 * same five parameters with a different @exetype, then redirect to the bare page, which reloads
 * the list in add mode. Each database method opens its own connection through dbconn into the
 * shared con field and closes it itself.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace Cosmetics.admin
{
    public partial class addpincode : System.Web.UI.Page
    {
        /// <summary>
        /// com and dr are shared by showdata; the button handlers declare their own local command
        /// instead.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;

        protected void Page_Load(object sender, EventArgs e)
        {
            // sms.chkcookies runs on every request, postbacks included, before any data is loaded.
            sms.chkcookies();
           
            // The list and form are filled only on the first GET, so on a postback the text boxes
            // keep what the admin typed rather than being reset from the database.
            if (!IsPostBack)
            {
                loadpin();
                showdata();
            }
        }

        /// <summary>
        /// Creates a new connection from the "cs" connection string, opens it and stores it in con,
        /// replacing any earlier reference; every caller is responsible for closing it.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        /// <summary>
        /// Handles a page change in lvacpin. The new start row and page size must be set on
        /// DataPager1 first; passing false means SetPageProperties does not rebind, so loadpin does
        /// the rebinding for the new page.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            System.Web.UI.WebControls.DataPager pager1 = (lvacpin.FindControl("DataPager1") as DataPager);
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadpin();
        }

        private void loadpin()
        {
            try
            {

                // Clears the current items so the rebind below starts from an empty list.
                lvacpin.Items.Clear();


                dbconn();

                using (SqlCommand com = new SqlCommand())
                {
                    // Orders the rows by sl descending, so the highest sl comes first.
                    com.CommandText = "SELECT * from addpincode order by sl desc ";
                    com.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(com))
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
                // On any failure the connection is closed and the exception is discarded, so the
                // list ends up without the new data and no message is shown.
                con.Close();
            }
        }

        private void showdata()
        {
            // The edit and delete branches run the same lookup and differ only in the button they
            // reveal: Button3 for update, Button4 for delete. Button2 (save) is hidden in both.
            if (Request.QueryString["exe"] == "edit")
            {
                Button2.Visible = false;
                Button3.Visible = true;
                dbconn();
                com = new SqlCommand("select * from addpincode where pinid=@pinid", con);
                com.Parameters.AddWithValue("@pinid", Convert.ToString(Request.QueryString["pinid"]));
                dr = com.ExecuteReader();
                // If no row matches pinid, the fields stay empty; if several match, the last one
                // read wins. SelectedValue has to match an item already in drpstatus.
                while (dr.Read())
                {
                    txtpin.Text = Convert.ToString(dr["pincode"]).Trim();
                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                    drpstatus.SelectedValue = Convert.ToString(dr["pinstatus"]).Trim();
                }
                dr.Close();
                con.Close();
            }

            if (Request.QueryString["exe"] == "delete")
            {
                Button2.Visible = false;
                Button4.Visible = true;
                dbconn();
                com = new SqlCommand("select * from addpincode where pinid=@pinid", con);
                com.Parameters.AddWithValue("@pinid", Convert.ToString(Request.QueryString["pinid"]));
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    txtpin.Text = Convert.ToString(dr["pincode"]).Trim();
                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                    drpstatus.SelectedValue = Convert.ToString(dr["pinstatus"]).Trim();
                }
                dr.Close();
                con.Close();
            }
        }

        protected void btsave(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com = new SqlCommand();
            com = new SqlCommand("prcaddpincode", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@pinid ", "0");
            com.Parameters.AddWithValue("@pincode ", Convert.ToString(txtpin.Text).Trim());
            com.Parameters.AddWithValue("@pinstatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            com.Parameters.AddWithValue("@exetype ", "insert");
            com.ExecuteNonQuery();
            con.Close();

            // Redirecting without a query string makes the next load a GET in add mode, with an
            // empty form and a freshly loaded list.
            Response.Redirect("addpincode.aspx");
        }

        protected void btupdate(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com = new SqlCommand();
            com = new SqlCommand("prcaddpincode", con);
            com.CommandType = CommandType.StoredProcedure;
            // pinid still comes from the query string, which stays on the URL across the postback
            // from the edit link.
            com.Parameters.AddWithValue("@pinid ", Convert.ToString(Request.QueryString["pinid"]));
            com.Parameters.AddWithValue("@pincode ", Convert.ToString(txtpin.Text).Trim());
            com.Parameters.AddWithValue("@pinstatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            com.Parameters.AddWithValue("@exetype ", "update");
            com.ExecuteNonQuery();
            con.Close();

            Response.Redirect("addpincode.aspx");
        }

        protected void delete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com = new SqlCommand();
            com = new SqlCommand("prcaddpincode", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@pinid ", Convert.ToString(Request.QueryString["pinid"]));
            com.Parameters.AddWithValue("@pincode ", Convert.ToString(txtpin.Text).Trim());
            com.Parameters.AddWithValue("@pinstatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            com.Parameters.AddWithValue("@exetype ", "delete");
            com.ExecuteNonQuery();
            con.Close();

            Response.Redirect("addpincode.aspx");
        }
    }
}
