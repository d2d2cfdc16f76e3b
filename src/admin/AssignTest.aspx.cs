/*
 * Lists, adds, edits and deletes rows of the clinictest table, where each row ties a test to a
 * clinic; every write goes through the sp_manage_clinictest procedure, which is told the operation
 * in @exetype. The query string sets the mode: exe=edit with sl loads that row into the form and
 * shows the update button, and exe=delete shows the confirmation panel. A Web Forms postback keeps
 * the page URL, so the update and delete handlers can still read sl from Request.QueryString. Each
 * write ends by putting a message in Session["smsg"] or Session["emsg"] and redirecting.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace Cosmetics.admin
{
    public partial class AssignTest : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by dbconn, loadbyQS, loadalltest and btnsearch_Click: dbconn puts a freshly
        /// opened connection in con on every call, and the caller closes it.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.chkcookies();
            // Binding happens only on the first GET, so on a postback these items are not reloaded
            // and cannot overwrite the values the user posted.
            if (!IsPostBack)
            {
                BindClinicDropdown();
                loadalltest();
                // Runs after the dropdown is bound, so the edit branch can select items that
                // already exist.
                loadbyQS();
            }
        }

        private void BindClinicDropdown()
        {
            string cs = ConfigurationManager.ConnectionStrings["cs"].ConnectionString;
            string query = "SELECT SL, ClinicName FROM Clinic WHERE Status = 'Active'";

            using (SqlConnection conn = new SqlConnection(cs))
            {
                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    try
                    {
                        conn.Open();
                        SqlDataAdapter da = new SqlDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        da.Fill(dt);

                        if (dt.Rows.Count > 0)
                        {
                            ddloadclinic.DataSource = dt;
                            ddloadclinic.DataTextField = "ClinicName";
                            ddloadclinic.DataValueField = "SL";
                            ddloadclinic.DataBind();
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }

            // Added outside the try, so the prompt is present even when no clinic loads or the
            // query fails; its value "0" is what an insert sends as @clinicid when no clinic is
            // picked.
            ddloadclinic.Items.Insert(0, new ListItem("Select Clinic to Assign --", "0"));
        }
        /// <summary>
        /// Reloads the page without a query string, which leaves the delete or edit mode and
        /// returns to the blank insert form.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            divdw.Visible = false;
            Response.Redirect("AssignTest.aspx");
        }
        protected void btnDelete_Click1(object sender, EventArgs e)
        {
            string cs = ConfigurationManager.ConnectionStrings["cs"].ConnectionString;

            using (SqlConnection connection = new SqlConnection(cs))
            {
                using (SqlCommand sqlComm = new SqlCommand("sp_manage_clinictest", connection))
                {
                    sqlComm.CommandType = CommandType.StoredProcedure;
                    // Add the parameters to the stored procedure

                    sqlComm.Parameters.AddWithValue("@exetype", "Delete");
                    // Taken from the page URL, which the postback keeps, so sl is still the value
                    // the delete page was opened with.
                    sqlComm.Parameters.AddWithValue("@sl", Request.QueryString["sl"]);

                    try
                    {
                        connection.Open();
                        sqlComm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Handle exceptions
                        Console.WriteLine("Error: " + ex.Message);
                        Session["emsg"] = txttestshortname.Text + " not Deleted : " + ex.Message;
                        // Response.Redirect ends the request here, so the success message below is
                        // set only when the procedure ran without an exception; the finally block
                        // still closes the connection.
                        Response.Redirect("AssignTest.aspx");
                    }
                    finally
                    {
                        // Close the connection
                        connection.Close();
                    }
                }

            }
            Session["smsg"] = txttestshortname.Text + " Sucessfully  Deleted with your Consent ";
            Response.Redirect("AssignTest.aspx");
        
        }
        /// <summary>
        /// In edit mode, reads the clinictest row whose sl matches the query string into the form
        /// and shows btnupdate in place of btnsuccess. With no matching row the fields stay blank
        /// but the buttons still change; with several rows the last one read fills the form.
        /// </summary>
        private void loadbyQS()
        {
            if (Request.QueryString["exe"] == "edit")
            {
                dbconn();
                string query = "select * from clinictest where sl=@sl";
                com = new SqlCommand(query, con);
                com.Parameters.AddWithValue("@sl", Request.QueryString["sl"] ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    ddloadclinic.SelectedIndex = ddloadclinic.Items.IndexOf(ddloadclinic.Items.FindByText(Convert.ToString(dr["clinicname"])));
                    // Only bound (active) clinics can be selected; for another one the prompt stays.
                    ddloadclinic.SelectedIndex = ddloadclinic.Items.IndexOf(ddloadclinic.Items.FindByValue(Convert.ToString(dr["clinicid"])));
                    txttest.Text = Convert.ToString(dr["testname"]);
                    txttestprice.Text = Convert.ToString(dr["testprice"]);
                    txtofferprice.Text = Convert.ToString(dr["discount"]);
                    txttestdescription.Text = Convert.ToString(dr["testdescription"]);
                    txttestshortname.Text = Convert.ToString(dr["testshort"]);
                    // Setting Text selects the item whose value equals the stored status, while
                    // the insert and update handlers save the item's text, so each ddstatus item
                    // needs equal text and value for a saved status to come back selected.
                    ddstatus.Text = Convert.ToString(dr["status"]);
                }
                dr.Close();
                con.Close();
                btnsuccess.Visible = false;
                btnupdate.Visible = true;
            }
            if (Request.QueryString["exe"] == "delete")
            {
                // Delete mode only shows the confirmation panel; the form is not filled, and
                // btnDelete_Click acts on sl from the URL.
                divdw.Visible = true;
            }
        }
        /// <summary>
        /// Convert.ToString on the ConnectionStringSettings yields its connection string.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        /// <summary>
        /// Sets DataPager1's new start row and page size without binding, then loadalltest queries
        /// and binds again, so the new page is cut from fresh data; with 10-row pages, going to
        /// page 3 sets StartRowIndex 20.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager pager1 = lvacuserbill.FindControl("DataPager1") as DataPager;
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadalltest();
        }

        /// <summary>
        /// Binds every clinictest row to lvacuserbill, newest sl first; errors are swallowed and
        /// show no message.
        /// </summary>
        private void loadalltest()
        {
            try
            {
                lvacuserbill.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from clinictest  order by sl desc ";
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
            catch (Exception ex)
            {
            }
        }


        protected void btnsuccess_Click(object sender, EventArgs e)
        {
            string cs = ConfigurationManager.ConnectionStrings["cs"].ConnectionString;

            using (SqlConnection connection = new SqlConnection(cs))
            {
                using (SqlCommand sqlComm = new SqlCommand("sp_manage_clinictest", connection))
                {
                    sqlComm.CommandType = CommandType.StoredProcedure;
                    // Add the parameters to the stored procedure

                    sqlComm.Parameters.AddWithValue("@exetype", "Insert");
                    sqlComm.Parameters.AddWithValue("@sl", DBNull.Value);

                    sqlComm.Parameters.AddWithValue("@clinicid", ddloadclinic.SelectedValue);
                    sqlComm.Parameters.AddWithValue("@clinicname", ddloadclinic.SelectedItem.Text);
                    sqlComm.Parameters.AddWithValue("@testname", txttest.Text);
                    sqlComm.Parameters.AddWithValue("@testdescription", txttestdescription.Text);
                    // Converted with the current culture before the try block, so an empty or
                    // non-numeric price throws FormatException here and no emsg is set; "250.50"
                    // becomes 250.50m where '.' is the decimal separator.
                    sqlComm.Parameters.AddWithValue("@testprice", Convert.ToDecimal(txttestprice.Text));
                    sqlComm.Parameters.AddWithValue("@discount", Convert.ToDecimal(txtofferprice.Text));
                    sqlComm.Parameters.AddWithValue("@testshort", txttestshortname.Text);
                    sqlComm.Parameters.AddWithValue("@status", ddstatus.SelectedItem.Text);
             
                    try
                    {
                        connection.Open();
                        sqlComm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Handle exceptions
                        Console.WriteLine("Error: " + ex.Message);
                        Session["emsg"] = txttestshortname.Text + " not Inserted : " + ex.Message;
                        Response.Redirect("AssignTest.aspx");
                    }
                    finally
                    {
                        // Close the connection
                        connection.Close();
                    }
                }

            }
            Session["smsg"] = txttestshortname.Text + " Sucessfully  Inserted . ";
            Response.Redirect("AssignTest.aspx");

        }
        /// <summary>
        /// Updates the row named by sl in the URL, sending the same fields as the insert. On
        /// failure the browser goes back to the edit page for that sl, so the form reloads from the
        /// database; on success it goes to testmaster.aspx.
        /// </summary>
        protected void btnupdate_Click(object sender, EventArgs e)
        {
            string cs = ConfigurationManager.ConnectionStrings["cs"].ConnectionString;

            using (SqlConnection connection = new SqlConnection(cs))
            {
                using (SqlCommand sqlComm = new SqlCommand("sp_manage_clinictest", connection))
                {
                    sqlComm.CommandType = CommandType.StoredProcedure;
                    // Add the parameters to the stored procedure

                    sqlComm.Parameters.AddWithValue("@exetype", "Update");
                    sqlComm.Parameters.AddWithValue("@sl", Request.QueryString["sl"]);

                    sqlComm.Parameters.AddWithValue("@clinicid", ddloadclinic.SelectedValue);
                    sqlComm.Parameters.AddWithValue("@clinicname", ddloadclinic.SelectedItem.Text);
                    sqlComm.Parameters.AddWithValue("@testname", txttest.Text);
                    sqlComm.Parameters.AddWithValue("@testdescription", txttestdescription.Text);
                    sqlComm.Parameters.AddWithValue("@testprice", Convert.ToDecimal(txttestprice.Text));
                    sqlComm.Parameters.AddWithValue("@discount", Convert.ToDecimal(txtofferprice.Text));
                    sqlComm.Parameters.AddWithValue("@testshort", txttestshortname.Text);
                    sqlComm.Parameters.AddWithValue("@status", ddstatus.SelectedItem.Text);

                    try
                    {
                        connection.Open();
                        sqlComm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Handle exceptions
                        Console.WriteLine("Error: " + ex.Message);
                        Session["emsg"] = txttestshortname.Text + " not Updated : " + ex.Message;
                        Response.Redirect("AssignTest.aspx?exe=edit&sl=" + Request.QueryString["sl"]);
                    }
                    finally
                    {
                        // Close the connection
                        connection.Close();
                    }
                }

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
                    // Matches the exact short name, or a testname holding the term as a whole word.
                    cmd.CommandText = "SELECT * from clinictest where testshort=@search or  (' ' + testname + ' ') like '% ' + @search + ' %'  order by sl desc ";
                    // The term is a parameter, yet inside LIKE any % or _ it holds still acts as a
                    // wildcard. Searching "blood" matches testname "CBC blood count", since ' CBC
                    // blood count ' contains ' blood ', but does not match "bloodwork".
                    cmd.Parameters.AddWithValue("@search", txtsearchtest.Text);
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
            catch (Exception ex)
            {
            }

        }
        protected void ddloadclinic_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

    }
}
