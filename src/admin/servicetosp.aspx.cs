/*
 * Links services to service providers in an admin page: it lists the links, fills two dropdowns
 * from active services and active providers, and loads a chosen link into the form for edit or
 * delete. Page_Load checks the admin cookie first and, on the first request, binds the list, fills
 * the dropdowns and only then calls showdata, which depends on the dropdowns already holding
 * items. Save, update and delete all call the stored procedure prcservicetosp with the form values
 * and an @exetype string, and then redirect back to the bare page. Each database step opens a new
 * connection into the shared con field and closes it.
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
    public partial class servicetosp : System.Web.UI.Page
    {
        /// <summary>
        /// com and dr are used only inside showdata; con is replaced by dbconn, loadsp and
        /// loadservice.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;


        protected void Page_Load(object sender, EventArgs e)
        {
            sms.chkcookies();
            // Shows the server's local time, set on every request, postbacks included.
            lblcurrdate.Text = System.DateTime.Now.ToString();
            if (!IsPostBack)
            {
                // The order matters: loadsp and loadservice must fill the dropdowns before
                // showdata rewrites their selected items.
                loadstosp();

                loadsp();
                loadservice();
                showdata();

            }

        }

        /// <summary>
        /// Opens a new connection from the "cs" connection string and stores it in con; each caller
        /// closes it afterwards.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }


        /// <summary>
        /// Moves the pager inside the ListView to the requested rows and rebinds, since the
        /// ListView is bound to a DataTable and keeps no source of its own across postbacks.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {

            DataPager ad1 = lvacstosp.FindControl("DataPager1") as DataPager;

            ad1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);

            loadstosp();
        }
        /// <summary>
        /// Clears the ListView and binds it to every servicetosp row, newest sl first. Exceptions
        /// are caught, so the page still renders.
        /// </summary>
        private void loadstosp()
        {
            try
            {
                lvacstosp.Items.Clear();
                dbconn();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from servicetosp order by sl desc ";
                    cmd.Connection = con;

                    using (SqlDataAdapter adp = new SqlDataAdapter(cmd))
                    {
                        DataTable dt1 = new DataTable();
                        adp.Fill(dt1);
                        lvacstosp.DataSource = dt1;
                        lvacstosp.DataBind();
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

            // With exe=edit, hides Button2, shows Button3 and fills the form from the row whose
            // stospid matches the query value; a missing value is queried as "".
            if (Request.QueryString["exe"] == "edit")
            {
                Button2.Visible = false;
                Button3.Visible = true;
                dbconn();

                com = new SqlCommand("select * from servicetosp where stospid=@stospid", con);
                com.Parameters.AddWithValue("@stospid", Convert.ToString(Request.QueryString["stospid"]) ?? "");
                dr = com.ExecuteReader();
                // The dropdown lines do not select a bound item. They rewrite the text and value
                // of the item currently selected, which right after loading is the placeholder at
                // index 0 (value "0"), so that item then shows the stored name and carries the
                // stored id.
                while (dr.Read())
                {

                    //fill dropdown value

                    drpservice.SelectedItem.Text = Convert.ToString(dr["servicename"]).Trim();
                    drpservice.SelectedItem.Value = Convert.ToString(dr["serviceid"]).Trim();

                    drpsp.SelectedItem.Text = Convert.ToString(dr["spname"]).Trim();
                    drpsp.SelectedItem.Value = Convert.ToString(dr["spid"]).Trim();


                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                    // Status is matched by value against the drpstatus items, while the save
                    // handlers send the item text.
                    drpstatus.SelectedValue = Convert.ToString(dr["sstatus"]).Trim();







                }
                dr.Close();
                con.Close();

            }
            // With exe=delete, the same row is loaded, but Button4 is shown instead of Button3, so
            // the admin sees the record before it is removed.
            if (Request.QueryString["exe"] == "delete")
            {
                Button2.Visible = false;
                Button4.Visible = true;
                dbconn();

                com = new SqlCommand("select * from servicetosp where stospid=@stospid", con);
                com.Parameters.AddWithValue("@stospid", Convert.ToString(Request.QueryString["stospid"]) ?? "");
                dr = com.ExecuteReader();
                // Same rewriting of the placeholder items as in the edit branch.
                while (dr.Read())
                {

                    //fill dropdown value
                    drpservice.SelectedItem.Text = Convert.ToString(dr["servicename"]).Trim();
                    drpservice.SelectedItem.Value = Convert.ToString(dr["serviceid"]).Trim();

                    drpsp.SelectedItem.Text = Convert.ToString(dr["spname"]).Trim();
                    drpsp.SelectedItem.Value = Convert.ToString(dr["spid"]).Trim();

                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();

                    drpstatus.SelectedValue = Convert.ToString(dr["sstatus"]).Trim();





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

            // Inserts a link: @stospid is "0" and @exetype is "insert"; update and delete send the
            // same parameters, but with the query-string id and their own @exetype.
            cmd = new SqlCommand("prcservicetosp", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@stospid ", "0");
            // If the admin left the placeholder chosen, "0" is sent as the service id and "Select
            // Service" as its name.
            cmd.Parameters.AddWithValue("@serviceid ", Convert.ToString(drpservice.SelectedValue).Trim());

            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(drpservice.SelectedItem.Text).Trim());
            // The provider list uses spmob as each item's value, so a newly chosen provider sends
            // its spmob column as @spid.
            cmd.Parameters.AddWithValue("@spid ", Convert.ToString(drpsp.SelectedValue).Trim());


            cmd.Parameters.AddWithValue("@spname ", Convert.ToString(drpsp.SelectedItem.Text).Trim());
            // The status sent is the visible text of the chosen item.
            cmd.Parameters.AddWithValue("@sstatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());

            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "insert");


            cmd.ExecuteNonQuery();
            con.Close();
            // Redirecting without a query string returns the page to add mode with a freshly
            // loaded list.
            Response.Redirect("servicetosp.aspx");


        }


        //button update click event
        protected void btupdate(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcservicetosp", con);
            cmd.CommandType = CommandType.StoredProcedure;
            // If stospid is missing from the query string, Convert.ToString gives null and Trim
            // throws before the procedure is called.
            cmd.Parameters.AddWithValue("@stospid ", Convert.ToString(Request.QueryString["stospid"]).Trim());
            cmd.Parameters.AddWithValue("@serviceid ", Convert.ToString(drpservice.SelectedValue).Trim());

            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(drpservice.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@spid ", Convert.ToString(drpsp.SelectedValue).Trim());


            cmd.Parameters.AddWithValue("@spname ", Convert.ToString(drpsp.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@sstatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());

            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "update");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("servicetosp.aspx");
        }

        /// <summary>
        /// Sends the full set of form values with "delete", so the procedure always gets the same
        /// parameter list.
        /// </summary>
        protected void delete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcservicetosp", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@stospid ", Convert.ToString(Request.QueryString["stospid"]).Trim());


            cmd.Parameters.AddWithValue("@serviceid ", Convert.ToString(drpservice.SelectedValue).Trim());

            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(drpservice.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@spid ", Convert.ToString(drpsp.SelectedValue).Trim());


            cmd.Parameters.AddWithValue("@spname ", Convert.ToString(drpsp.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@sstatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());

            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "delete");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("servicetosp.aspx");
        }
        /// <summary>
        /// Fills drpsp with active service providers. It repeats the IsPostBack check, so it does
        /// nothing on postbacks even when called directly.
        /// </summary>
        public void loadsp()
        {
            // The using block disposes this connection, and dbconn replaces con before any later
            // use.
            con = new SqlConnection(Convert.ToString(System.Configuration.ConfigurationManager.ConnectionStrings["cs"]));

            if (!IsPostBack)
            {
                //loading the service provider names into dropdown
                using (con)
                {
                    using (SqlCommand cmdlink = new SqlCommand("SELECT spmob,spname FROM  serviceprovider where spstatus='Active' "))
                    {
                        cmdlink.CommandType = System.Data.CommandType.Text;
                        cmdlink.Connection = con;
                        con.Open();
                        drpsp.DataSource = cmdlink.ExecuteReader();
                        drpsp.DataTextField = "spname";
                        drpsp.DataValueField = "spmob";
                        // DataBind replaces the items, so the "Service Provider" placeholder with
                        // value "0" is inserted at index 0 afterwards, which makes it the default
                        // selection.
                        drpsp.DataBind();
                        con.Close();

                    }
                }


                // Insert default item
                drpsp.Items.Insert(0, new ListItem("Service Provider", "0"));

            }

        }

        /// <summary>
        /// Fills drpservice with active services, text from servicename and value from serviceid,
        /// on the first request only.
        /// </summary>
        public void loadservice()
        {
            con = new SqlConnection(Convert.ToString(System.Configuration.ConfigurationManager.ConnectionStrings["cs"]));

            if (!IsPostBack)
            {
                //loading the service names into dropdown
                using (con)
                {
                    using (SqlCommand cmdlink = new SqlCommand("SELECT serviceid,servicename FROM  services where servicestatus='Active' "))
                    {
                        cmdlink.CommandType = System.Data.CommandType.Text;
                        cmdlink.Connection = con;
                        con.Open();
                        drpservice.DataSource = cmdlink.ExecuteReader();
                        drpservice.DataTextField = "servicename";
                        drpservice.DataValueField = "serviceid";
                        // The "Select Service" placeholder with value "0" is inserted after
                        // binding, so binding does not wipe it out and it becomes the default
                        // selection.
                        drpservice.DataBind();
                        con.Close();

                    }
                }


                // Insert default item
                drpservice.Items.Insert(0, new ListItem("Select Service", "0"));

            }

        }



    }
}
