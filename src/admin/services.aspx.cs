/*
 * Shows the admin list of services and lets an admin add, edit or delete one. Page_Load checks for
 * the admin cookie through sms.chkcookies, and on the first request it fills the ListView and
 * then, if the query string asks for edit or delete, fills the form from that record. The save,
 * update and delete handlers each call the same stored procedure, prcservices, with the form
 * values, and then redirect back to the bare page. Every database step opens its own connection
 * through dbconn, which replaces the shared con field, and then closes it.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cosmetics.admin
{
    public partial class services : System.Web.UI.Page
    {
        /// <summary>
        /// com and dr are used only inside showdata; con is replaced by each dbconn call, so it
        /// always refers to the most recently opened connection.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;


        protected void Page_Load(object sender, EventArgs e)
        {
            sms.chkcookies();
            if (!IsPostBack)
            {
                loadservices();
                showdata();

            }

        }

        /// <summary>
        /// Reads the "cs" connection string, opens a new connection and stores it in con; each
        /// caller closes it when its step is done.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }


        /// <summary>
        /// Paging handler for the pager inside the ListView: it moves the pager to the new start
        /// row, then rebinds, since the ListView gets its rows from a DataTable and not from a data
        /// source control.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {

            DataPager ad1 = lvacservices.FindControl("DataPager1") as DataPager;

            ad1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);

            loadservices();
        }
        /// <summary>
        /// Clears the ListView and binds it to every row of the services table, newest sl first.
        /// Any exception is caught, so the page still renders.
        /// </summary>
        private void loadservices()
        {
            try
            {
                lvacservices.Items.Clear();
                dbconn();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from services order by sl desc ";
                    cmd.Connection = con;

                    using (SqlDataAdapter adp = new SqlDataAdapter(cmd))
                    {
                        DataTable dt1 = new DataTable();
                        adp.Fill(dt1);
                        lvacservices.DataSource = dt1;
                        lvacservices.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception)
            {
            }
        }


        //fill the data while delete and update
        private void showdata()
        {

            // With exe=edit, hides Button2, shows Button3 and copies the record matching the
            // serviceid query value into the form. If no row matches, the loop does not run and
            // the fields stay empty.
            if (Request.QueryString["exe"] == "edit")
            {
                Button2.Visible = false;
                Button3.Visible = true;
                dbconn();

                com = new SqlCommand("select * from services where serviceid=@serviceid", con);
                // Convert.ToString of a missing query value gives null, so ?? turns it into "",
                // which is what gets queried in that case.
                com.Parameters.AddWithValue("@serviceid", Convert.ToString(Request.QueryString["serviceid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {

                    //fill dropdown value

                    txtservice.Text = Convert.ToString(dr["servicename"]).Trim();


                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                    // The stored status is matched against the item values of drpstatus, while the
                    // save handlers send the item text.
                    drpstatus.SelectedValue = Convert.ToString(dr["servicestatus"]).Trim();







                }
                dr.Close();
                con.Close();

            }
            // With exe=delete, the same record is loaded, but Button4 is shown instead of Button3,
            // so the form shows what is about to be removed.
            if (Request.QueryString["exe"] == "delete")
            {
                Button2.Visible = false;
                Button4.Visible = true;
                dbconn();

                com = new SqlCommand("select * from services where serviceid=@serviceid", con);
                com.Parameters.AddWithValue("@serviceid", Convert.ToString(Request.QueryString["serviceid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {

                    //fill dropdown value
                    txtservice.Text = Convert.ToString(dr["servicename"]).Trim();


                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();

                    drpstatus.SelectedValue = Convert.ToString(dr["servicestatus"]).Trim();





                }
                dr.Close();
                con.Close();

            }
        }

        //button save click event
        protected void btsave(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();

            // Inserts a service: @serviceid is "0" and @exetype is "insert"; the update and delete
            // handlers differ from this one only in those two values.
            cmd = new SqlCommand("prcservices", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@serviceid ", "0");

            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(txtservice.Text).Trim());
            // Sends the visible text of the chosen status, not its value.
            cmd.Parameters.AddWithValue("@servicestatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());

            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "insert");


            cmd.ExecuteNonQuery();
            con.Close();
            // The redirect drops any exe or serviceid in the query string, so the page reloads in
            // add mode with a freshly bound list.
            Response.Redirect("services.aspx");


        }


        //button update click event
        protected void btupdate(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcservices", con);
            cmd.CommandType = CommandType.StoredProcedure;
            // Takes the id from the query string; if serviceid is missing, Convert.ToString gives
            // null and Trim throws before the procedure runs.
            cmd.Parameters.AddWithValue("@serviceid ", Convert.ToString(Request.QueryString["serviceid"]).Trim());

            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(txtservice.Text).Trim());
            cmd.Parameters.AddWithValue("@servicestatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());

            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "update");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("services.aspx");
        }

        /// <summary>
        /// Sends the current form values along with the id and "delete", so the procedure receives
        /// the same parameter set as in insert and update.
        /// </summary>
        protected void delete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcservices", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@serviceid ", Convert.ToString(Request.QueryString["serviceid"]).Trim());

            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(txtservice.Text).Trim());
            cmd.Parameters.AddWithValue("@servicestatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());

            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "delete");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("services.aspx");
        }


    }
}
