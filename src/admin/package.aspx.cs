/*
 * Admin page for packages and the services linked to each package. The package list is loaded on
 * every first GET, and the query string key exe then picks a mode. The values edit or delete fill
 * the package form from packageid, and close hides the form. The value modal opens the
 * service-assignment panel for packageid and packagename, while view or del load one
 * package-to-service row by ptosid. Every write calls prcpackages or prcpackagetoservice with an
 * exetype of insert, update or delete, then redirects to reload the page. Postbacks keep the
 * current URL, so the handlers read their ids from the query string that opened the form.
 */
namespace Cosmetics.admin
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class package : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by showdata and assignmodal; loadservice also assigns con to a connection that it
        /// disposes.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request before any mode is chosen.
            sms.chkcookies();
            {
                // All modes are chosen from the query string on the first GET only; postbacks go
                // straight to the button handlers.
                if (!IsPostBack)
                {
                    loadpackages();
                    showdata();
                    modalclose();
                    modalshow();
                    // loadservice must come before assignmodal, because assignmodal overwrites the
                    // selected item of the list filled here.
                    loadservice();
                    loadptoservice();
                    assignmodal();
                }
            }
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager sits inside the ListView, so it is found through the ListView. The false
            // argument tells the pager not to bind by itself. Because the list is bound to a plain
            // DataTable, the rows are reloaded explicitly after the page range changes.
            DataPager pager1 = (DataPager)lvacpackages.FindControl("DataPager1");
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadpackages();
        }

        private void loadpackages()
        {
            try
            {
                lvacpackages.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Fetches every package, newest sl first; the ListView pager splits the rows
                    // into pages.
                    cmd.CommandText = "SELECT * from packages order by sl desc ";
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
            catch (Exception ex)
            {
                // On failure the connection is closed and the list stays cleared.
                con.Close();

            }
        }

        protected void btaddpackage(object sender, EventArgs e)
        {
            // Shows the empty form in place of the list without loading any data.
            divlistview.Visible = false;
            divmodal.Visible = true;
        }

        private void modalclose()
        {
            // A redirect target that hides the form and shows the list again.
            if (Request.QueryString["exe"] == "close")
            {
                divmodal.Visible = false;
                divlistview.Visible = true;
            }
        }

        protected void btsave(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpackages", con);
            cmd.CommandType = CommandType.StoredProcedure;
            // A packageid of "0" together with exetype insert is sent for a new package. The other
            // fields are trimmed form text, and amount is passed as a string.
            cmd.Parameters.AddWithValue("@packageid ", "0");
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(txtpackagename.Text).Trim());
            cmd.Parameters.AddWithValue("@amount ", Convert.ToString(txtamount.Text).Trim());
            cmd.Parameters.AddWithValue("@packagestatus ", Convert.ToString(drpstatus.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@packagedesc ", Convert.ToString(txtdesc.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "insert");
            cmd.ExecuteNonQuery();
            con.Close();
            // Redirecting without a query string returns the page to plain list mode.
            Response.Redirect("package.aspx");
        }

        private void showdata()
        {
            // Edit and delete load the same row into the form. They differ only in which button
            // replaces Button2: Button3 for edit, Button4 for delete.
            if (Request.QueryString["exe"] == "edit")
            {
                divlistview.Visible = false;
                divmodal.Visible = true;
                Button2.Visible = false;
                Button3.Visible = true;
                dbconn();
                com = new SqlCommand("select * from packages where packageid=@packageid", con);
                // A missing packageid is sent as an empty string, so the query returns no row and
                // the form stays blank.
                com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? "");

                dr = com.ExecuteReader();

                while (dr.Read())
                {
                    txtpackagename.Text = Convert.ToString(dr["packagename"]).Trim();
                    txtamount.Text = Convert.ToString(dr["amount"]).Trim();
                    txtdesc.Text = Convert.ToString(dr["packagedesc"]).Trim();
                    // Setting SelectedValue to a value that drpstatus does not contain throws, so
                    // the stored status must be one of the list's values.
                    drpstatus.SelectedValue = Convert.ToString(dr["packagestatus"]).Trim();
                }
                dr.Close();
                con.Close();
            }

            if (Request.QueryString["exe"] == "delete")
            {
                divlistview.Visible = false;
                divmodal.Visible = true;
                Button2.Visible = false;
                Button4.Visible = true;
                dbconn();
                com = new SqlCommand("select * from packages where packageid=@packageid", con);
                com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? "");

                dr = com.ExecuteReader();

                while (dr.Read())
                {
                    txtpackagename.Text = Convert.ToString(dr["packagename"]).Trim();
                    txtamount.Text = Convert.ToString(dr["amount"]).Trim();
                    txtdesc.Text = Convert.ToString(dr["packagedesc"]).Trim();
                    drpstatus.SelectedValue = Convert.ToString(dr["packagestatus"]).Trim();
                }
                dr.Close();
                con.Close();
            }
        }

        /// <summary>
        /// packageid comes from the edit URL that the postback keeps. The other values are read
        /// from the posted controls, so the user's edits are what get sent.
        /// </summary>
        protected void btupdate(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpackages", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(Request.QueryString["packageid"]));
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(txtpackagename.Text).Trim());
            cmd.Parameters.AddWithValue("@amount ", Convert.ToString(txtamount.Text).Trim());
            cmd.Parameters.AddWithValue("@packagestatus ", Convert.ToString(drpstatus.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@packagedesc ", Convert.ToString(txtdesc.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "update");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("package.aspx");
        }

        /// <summary>
        /// Sends the same parameter set as btupdate with exetype delete; packageid again comes from
        /// the query string.
        /// </summary>
        protected void btdelete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpackages", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(Request.QueryString["packageid"]));
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(txtpackagename.Text).Trim());
            cmd.Parameters.AddWithValue("@amount ", Convert.ToString(txtamount.Text).Trim());
            cmd.Parameters.AddWithValue("@packagestatus ", Convert.ToString(drpstatus.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@packagedesc ", Convert.ToString(txtdesc.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "delete");
            cmd.ExecuteNonQuery();
            con.Close();
            Response.Redirect("package.aspx");
        }

        private void modalshow()
        {
            if (Request.QueryString["exe"] == "modal")
            {
                divservicemodal.Visible = true;
                // Expects packagename in the query string. It is HTML-encoded because Label text
                // is rendered as-is.
                lblpackage.Text = Server.HtmlEncode(Convert.ToString(Request.QueryString["packagename"].Trim()));
            }
        }

        public void loadservice()
        {
            // Assigns the shared con field. The using block below disposes it, so later queries
            // must open a fresh connection through dbconn.
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            // Page_Load calls this only on the first GET; the check also stops any rebinding on a
            // postback.
            if (!IsPostBack)
            {
                using (con)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT serviceid,servicename FROM  services where servicestatus='Active' "))
                    {
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.Connection = con;
                        con.Open();
                        // The reader is bound directly; DataBind reads it through before the
                        // connection is closed.
                        drpservice.DataSource = cmd.ExecuteReader();
                        drpservice.DataTextField = "servicename";
                        drpservice.DataValueField = "serviceid";
                        drpservice.DataBind();
                        con.Close();

                    }
                }
                // Inserted after binding, so the placeholder with value "0" sits at index 0 and is
                // the default selection.
                drpservice.Items.Insert(0, new ListItem("Select Service", "0"));
            }
        }

        protected void opc2(object sender, PagePropertiesChangingEventArgs e)
        {
            // Same paging pattern as opc1, for the package-to-service list.
            DataPager pager2 = (DataPager)lvacptos.FindControl("DataPager1");
            pager2.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadptoservice();
        }

        private void loadptoservice()
        {
            try
            {
                lvacptos.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Lists only links for the packageid in the query string; a missing packageid
                    // is compared as an empty string.
                    cmd.CommandText = "SELECT * from packagetoservice where packageid=@packageid order by sl desc ";
                    cmd.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? "");
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacptos.DataSource = dt;
                        lvacptos.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {
                con.Close();

            }
        }

        protected void btassign_Click(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpackagetoservice", con);
            cmd.CommandType = CommandType.StoredProcedure;
            // A ptosid of "0" with exetype insert adds a link. The package id and name come from
            // the modal URL, and the service id and text come from the dropdown.
            cmd.Parameters.AddWithValue("@ptosid ", "0");
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(Request.QueryString["packageid"]).Trim());
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(Request.QueryString["packagename"]).Trim());
            cmd.Parameters.AddWithValue("@serviceid ", Convert.ToString(drpservice.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(drpservice.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "insert");
            cmd.ExecuteNonQuery();
            con.Close();


            // Reopens the same modal so the refreshed link list for this package is shown.
            // packageid and packagename are copied from the current query string unchanged.
            Response.Redirect("package.aspx?exe=modal&packageid=" + Request.QueryString["packageid"] + "&packagename=" + Request.QueryString["packagename"] + "");
        }


        private void assignmodal()
        {
            // view and del load one link row by ptosid into the modal. They swap btnsave for
            // btnupd or btndel respectively.
            if (Request.QueryString["exe"] == "view")
            {
                divservicemodal.Visible = true;
                dbconn();
                com = new SqlCommand("select serviceid,servicename,packagename,remark from packagetoservice where ptosid=@ptosid", con);
                com.Parameters.AddWithValue("@ptosid", Convert.ToString(Request.QueryString["ptosid"]) ?? "");

                dr = com.ExecuteReader();

                while (dr.Read())
                {
                    lblpackage.Text = Convert.ToString(dr["packagename"]);
                    txtremark.Text = Convert.ToString(dr["remark"]);
                    // Rewrites the text and value of whichever item is selected instead of
                    // selecting a matching item. On the first load that item is the 'Select
                    // Service' placeholder at index 0, so it ends up showing the stored service.
                    drpservice.SelectedItem.Text = Convert.ToString(dr["servicename"]);
                    drpservice.SelectedItem.Value = Convert.ToString(dr["serviceid"]);

                }
                dr.Close();

                con.Close();
                btnsave.Visible = false;
                btnupd.Visible = true;
            }
            if (Request.QueryString["exe"] == "del")
            {
                divservicemodal.Visible = true;
                dbconn();
                com = new SqlCommand("select serviceid,servicename,packagename,remark from packagetoservice where ptosid=@ptosid", con);
                com.Parameters.AddWithValue("@ptosid", Convert.ToString(Request.QueryString["ptosid"]) ?? "");

                dr = com.ExecuteReader();

                while (dr.Read())
                {
                    lblpackage.Text = Convert.ToString(dr["packagename"]);
                    txtremark.Text = Convert.ToString(dr["remark"]);
                    drpservice.SelectedItem.Text = Convert.ToString(dr["servicename"]);
                    drpservice.SelectedItem.Value = Convert.ToString(dr["serviceid"]);

                }
                dr.Close();

                con.Close();
                btnsave.Visible = false;
                btndel.Visible = true;
            }
        }

        protected void btnupd_Click(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpackagetoservice", con);
            cmd.CommandType = CommandType.StoredProcedure;
            // ptosid selects the link to change, and packageid and packagename also come from the
            // URL, so the view link must carry all three.
            cmd.Parameters.AddWithValue("@ptosid ", Convert.ToString(Request.QueryString["ptosid"]).Trim());
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(Request.QueryString["packageid"]).Trim());
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(Request.QueryString["packagename"]).Trim());
            cmd.Parameters.AddWithValue("@serviceid ", Convert.ToString(drpservice.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(drpservice.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "update");
            cmd.ExecuteNonQuery();
            con.Close();


            Response.Redirect("package.aspx?exe=modal&packageid=" + Request.QueryString["packageid"] + "&packagename=" + Request.QueryString["packagename"] + "");
        }

        protected void btndel_Click(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcpackagetoservice", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@ptosid ", Convert.ToString(Request.QueryString["ptosid"]).Trim());
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(Request.QueryString["packageid"]).Trim());
            cmd.Parameters.AddWithValue("@packagename ", Convert.ToString(Request.QueryString["packagename"]).Trim());
            cmd.Parameters.AddWithValue("@serviceid ", Convert.ToString(drpservice.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@servicename ", Convert.ToString(drpservice.SelectedItem.Text).Trim());
            cmd.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "delete");
            cmd.ExecuteNonQuery();
            con.Close();
            // Returns to the modal for the same package once the link is removed.
            Response.Redirect("package.aspx?exe=modal&packageid=" + Request.QueryString["packageid"] + "&packagename=" + Request.QueryString["packagename"] + "");

        }
    }
}
