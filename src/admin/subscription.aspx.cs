/*
 * Lists pending subscriptions on first load and, depending on the exe query value (close, edit,
 * delete or apv), either shows the entry form prefilled from the row named by the subscriptionid
 * and userid query values, or shows an approval panel. Save, update and delete all call the
 * prcsubscription procedure with the form values and a different exetype, then redirect to the
 * bare page URL so the next load starts in list mode. Approval goes through prcsubsapvassign
 * instead. Most methods share the con, com and dr fields, so each opens, uses and closes its
 * connection before another method reuses them.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Linq;

namespace Cosmetics.admin
{
    public partial class subscription : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by the instance methods; each database method overwrites these, so a method must
        /// be done with its reader and connection before another one reassigns them.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        /// <summary>
        /// Per-month package amount read by the two price handlers; a new page object serves each
        /// request, so it is 0 unless the lookup in the same request found a row.
        /// </summary>
        int amt;
        protected void Page_Load(object sender, EventArgs e)
        {
           sms.chkcookies();
            // Everything below runs only on the first request; on postbacks only the control event
            // handlers do work.
            if (!Page.IsPostBack)
            {
                loadpackages();
                modalclose();
                loadusername();
                loadpackage();
                showdata();
            }
        }
        /// <summary>
        /// Opens a connection from the cs connection string into the shared con field; the caller
        /// must close it.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        /// <summary>
        /// Same as dbconn but against the inst connection string, used by the dboy table lookup in
        /// txtdboy_TextChanged.
        /// </summary>
        public void instadb()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["inst"]));
            con.Open();
        }
        /// <summary>
        /// The list view is bound by hand from a DataTable, so after the pager moves to the new
        /// start row the data has to be rebound to show that page.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager pager;
            pager = (DataPager)lvacpackages.FindControl("DataPager1");
            // Passing false keeps the pager from binding on its own, since loadpackages binds
            // right after.
            pager.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadpackages();
        }
        private void loadpackages()
        {
            try
            {
                this.lvacpackages.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    // Only subscriptions still in Pending status are listed, newest first by the
                    // sl column.
                    cmd.CommandText = "SELECT * from subscription where substatus='Pending' order by sl desc ";
                    cmd.Connection = con;
                    {

                        using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();
                            sda.Fill(dt);
                            lvacpackages.DataSource = dt;
                            lvacpackages.DataBind();

                        }
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {
                // On any failure the connection is closed and the already cleared list stays
                // empty, so the page renders with no rows instead of an error.
                con.Close();
            }
      
        }
        protected void btaddpackage(object sender, EventArgs e)
        {
            divlistview.Visible = false;
            // Swaps the list for the entry form; no exe mode has filled it, so it starts with the
            // bound defaults.
            divmodal.Visible = true;
        }
        private void modalclose()
        {
            // A link carrying exe=close returns to the list; without it the visibility set in the
            // markup applies.
            if (Request.QueryString["exe"] == "close")
            {
                divmodal.Visible = false;
                divlistview.Visible = true;
            }
        }
        /// <summary>
        /// Inserts a new subscription: subscriptionid and prevuserid go as "0" because no row
        /// exists yet, and the payment type is fixed to Cod. Names come from each dropdown's
        /// selected text and ids from its selected value, so leaving a placeholder selected sends
        /// the id "0".
        /// </summary>
        protected void btsave(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com = new SqlCommand();
            com = new SqlCommand("prcsubscription", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@subscriptionid ", "0");
            com.Parameters.AddWithValue("@prevuserid ", "0");
            com.Parameters.AddWithValue("@paytype ", "Cod");
            com.Parameters.AddWithValue("@packagename ", Convert.ToString(drppackage.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@packageid ", Convert.ToString(drppackage.SelectedValue).Trim());
            com.Parameters.AddWithValue("@username ", Convert.ToString(drpuser.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@userid ", Convert.ToString(drpuser.SelectedValue).Trim());
            com.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            com.Parameters.AddWithValue("@mail ", Convert.ToString(txtmail.Text).Trim());
            com.Parameters.AddWithValue("@duration ", Convert.ToString(drpduration.SelectedValue).Trim());
            com.Parameters.AddWithValue("@amount ", Convert.ToString(txtamount.Text));
            com.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            com.Parameters.AddWithValue("@cool ", Convert.ToString(ConfigurationManager.AppSettings["cool"]));
            com.Parameters.AddWithValue("@exetype ", "insert");
            // If this call throws, neither the message below nor the redirect happens.
            com.ExecuteNonQuery();
            con.Close();
            // Sent only after the insert returns: the typed mobile number with +91 prepended gets
            // the package, duration in months and amount just saved.
            sms.sendwamsg("+91" + txtmob.Text.Trim(), " Congrats !! " + drpuser.SelectedItem.Text.Trim() + " , Your Subscription for package : " + drppackage.SelectedItem.Text.Trim() + ", of dureation " + drpduration.SelectedValue.Trim() + "months, amount ₹" + txtamount.Text.Trim() + " successfully done.");
            // Redirecting to the URL without a query string drops any exe mode and reloads the
            // pending list.
            Response.Redirect("subscription.aspx");
        }
        private void showdata()
        {
            // Edit mode: shows the form with Button3 in place of Button2 and fills it from the row
            // matching both query keys.
            if (Request.QueryString["exe"] == "edit")
            {
                divlistview.Visible = false;
                divmodal.Visible = true;
                Button2.Visible = false;
                Button3.Visible = true;
                // The dropdowns are rebound here so the assignments below start from a fresh bind
                // with the placeholder at index 0.
                loadusername();
                loadpackage();
                dbconn();
                com = new SqlCommand("select * from subscription where subscriptionid=@subscriptionid and userid=@userid", con);
                // A missing query key gives null, turned into an empty string, so no row matches
                // and the form keeps its freshly bound defaults.
                com.Parameters.AddWithValue("@subscriptionid", Convert.ToString(Request.QueryString["subscriptionid"]) ?? string.Empty);
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    // Assigning SelectedItem.Text and Value relabels whichever item is selected,
                    // which after binding is the placeholder at index 0, so that entry now carries
                    // the stored name and id.
                    drpuser.SelectedItem.Text = Convert.ToString(dr["username"]).Trim();
                    drpuser.SelectedItem.Value = Convert.ToString(dr["userid"]).Trim();
                    drppackage.SelectedItem.Text = Convert.ToString(dr["packagename"]).Trim();
                    drppackage.SelectedItem.Value = Convert.ToString(dr["packageid"]).Trim();
                    // Unlike the user and package lists, the duration list selects an existing
                    // entry, so the stored duration must match one of its values.
                    drpduration.SelectedValue = Convert.ToString(dr["duration"]).Trim();
                    txtamount.Text = Convert.ToString(dr["amount"]).Trim();
                    txtmail.Text = Convert.ToString(dr["mail"]).Trim();
                    // The mobile number is copied without trimming.
                    txtmob.Text = Convert.ToString(dr["mob"]);
                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                }
                dr.Close();
                con.Close();
            }
            // Delete mode fills the form exactly as edit does but shows Button4 instead of
            // Button3.
            if (Request.QueryString["exe"] == "delete")
            {
                divlistview.Visible = false;
                divmodal.Visible = true;
                Button2.Visible = false;
                Button4.Visible = true;
                loadusername();
                loadpackage();
                dbconn();
                com = new SqlCommand("select * from subscription where subscriptionid=@subscriptionid and userid=@userid", con);
                com.Parameters.AddWithValue("@subscriptionid", Convert.ToString(Request.QueryString["subscriptionid"]) ?? string.Empty);
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    drpuser.SelectedItem.Text = Convert.ToString(dr["username"]).Trim();
                    drpuser.SelectedItem.Value = Convert.ToString(dr["userid"]).Trim();
                    drppackage.SelectedItem.Text = Convert.ToString(dr["packagename"]).Trim();
                    drppackage.SelectedItem.Value = Convert.ToString(dr["packageid"]).Trim();
                    drpduration.SelectedValue = Convert.ToString(dr["duration"]).Trim();
                    txtamount.Text = Convert.ToString(dr["amount"]).Trim();
                    txtmail.Text = Convert.ToString(dr["mail"]).Trim();
                    txtmob.Text = Convert.ToString(dr["mob"]);
                    txtremark.Text = Convert.ToString(dr["remark"]).Trim();
                }
                dr.Close();
                con.Close();
            }
            // Approval mode shows the approval panel with Button5, hides Button1 and loads the
            // panel fields through getdata.
            if (Request.QueryString["exe"] == "apv")
            {
                divapv.Visible = true;
                Button5.Visible = true;
                Button1.Visible = false;
                getdata();
            }
        }
        protected void btupdate(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com = new SqlCommand();
            com = new SqlCommand("prcsubscription", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@subscriptionid ", Convert.ToString(Request.QueryString["subscriptionid"].Trim()));
            com.Parameters.AddWithValue("@prevuserid ", Convert.ToString(Request.QueryString["userid"].Trim()));
            com.Parameters.AddWithValue("@packagename ", Convert.ToString(drppackage.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@packageid ", Convert.ToString(drppackage.SelectedValue).Trim());
            com.Parameters.AddWithValue("@username ", Convert.ToString(drpuser.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@userid ", Convert.ToString(drpuser.SelectedValue).Trim());
            com.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            com.Parameters.AddWithValue("@mail ", Convert.ToString(txtmail.Text).Trim());
            com.Parameters.AddWithValue("@duration ", Convert.ToString(drpduration.SelectedValue).Trim());
            com.Parameters.AddWithValue("@amount ", Convert.ToString(txtamount.Text));
            com.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            com.Parameters.AddWithValue("@paytype ", "Cod");
            com.Parameters.AddWithValue("@cool ", Convert.ToString(ConfigurationManager.AppSettings["cool"]));
            com.Parameters.AddWithValue("@exetype ", "update");
            com.ExecuteNonQuery();
            con.Close();
            Response.Redirect("subscription.aspx");
        }
        /// <summary>
        /// Same parameter set as btupdate with exetype delete; the procedure receives every form
        /// field, not only the keys, and the same query keys must be present.
        /// </summary>
        protected void btdelete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com = new SqlCommand();
            com = new SqlCommand("prcsubscription", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@subscriptionid ", Convert.ToString(Request.QueryString["subscriptionid"].Trim()));
            com.Parameters.AddWithValue("@prevuserid ", Convert.ToString(Request.QueryString["userid"].Trim()));
            com.Parameters.AddWithValue("@packagename ", Convert.ToString(drppackage.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@packageid ", Convert.ToString(drppackage.SelectedValue).Trim());
            com.Parameters.AddWithValue("@username ", Convert.ToString(drpuser.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@userid ", Convert.ToString(drpuser.SelectedValue).Trim());
            com.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            com.Parameters.AddWithValue("@mail ", Convert.ToString(txtmail.Text).Trim());
            com.Parameters.AddWithValue("@duration ", Convert.ToString(drpduration.SelectedValue).Trim());
            com.Parameters.AddWithValue("@amount ", Convert.ToString(txtamount.Text));
            com.Parameters.AddWithValue("@remark ", Convert.ToString(txtremark.Text).Trim());
            com.Parameters.AddWithValue("@paytype ", "Cod");
            com.Parameters.AddWithValue("@cool ", Convert.ToString(ConfigurationManager.AppSettings["cool"]));
            com.Parameters.AddWithValue("@exetype ", "delete");
            com.ExecuteNonQuery();
            con.Close();
            Response.Redirect("subscription.aspx");
        }
        /// <summary>
        /// Binds the user dropdown straight from a data reader, showing fname and posting userid,
        /// then inserts the "Select User Name" placeholder with value "0" at the top. On postbacks
        /// it does nothing beyond leaving a new unopened connection in con.
        /// </summary>
        public void loadusername()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!Page.IsPostBack)
            {
                // setting up SQL connection and command 
                using (con)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM  userdtls "))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = con;
                        con.Open();
                        drpuser.DataSource = cmd.ExecuteReader();
                        drpuser.DataTextField = "fname";
                        drpuser.DataValueField = "userid";
                        drpuser.DataBind();
                        con.Close();
                    }
                }

                // setting up default value for the dropdown.
                drpuser.Items.Insert(0, new ListItem("Select User Name", "0"));
            }
        }
        /// <summary>
        /// Same pattern for packages, limited to rows whose packagestatus is Active, with a "Select
        /// Package" placeholder of value "0".
        /// </summary>
        public void loadpackage()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!Page.IsPostBack)
            {
                // setting up SQL connection and command 
                using (con)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM  packages where packagestatus='Active'"))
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

                // setting up default value for the dropdown.
                drppackage.Items.Insert(0, new ListItem("Select Package", "0"));
            }
        }
        /// <summary>
        /// Copies the chosen user's mobile and mail into the form; if no userdtls row matches the
        /// selected value, both boxes keep what they had.
        /// </summary>
        protected void drpuser_SelectedIndexChanged(object sender, EventArgs e)
        {
            dbconn();
            com = new SqlCommand("select mob,mail from userdtls where userid=@userid", con);
            com.Parameters.AddWithValue("@userid", Convert.ToString(drpuser.SelectedValue.Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                txtmob.Text = Convert.ToString(dr["mob"]);
                txtmail.Text = Convert.ToString(dr["mail"]);
            }
            dr.Close();
            con.Close();
        }
        /// <summary>
        /// Recomputes the amount only for a real duration, since index 0 is skipped. The package
        /// amount read into amt is multiplied by the duration value: a package amount of 500 with
        /// duration value 3 gives 1500. With no matching package, amt stays 0 and the amount
        /// becomes 0.
        /// </summary>
        protected void drpduration_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (drpduration.SelectedIndex > 0)
            {
                dbconn();
                com = new SqlCommand("select amount from packages where packageid=@packageid", con);
                com.Parameters.AddWithValue("@packageid", Convert.ToString(drppackage.SelectedValue.Trim()));
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    amt = Convert.ToInt32(dr["amount"]);
                }
                dr.Close();
                con.Close();
                // Convert.ToInt32 throws if the duration value is not an integer string.
                txtamount.Text = Convert.ToString(amt * Convert.ToInt32(drpduration.SelectedValue.Trim()));
            }
        }
        /// <summary>
        /// Same recomputation when the package changes, but it is still guarded by the duration
        /// index: until a duration is picked, the amount box is left alone.
        /// </summary>
        protected void drppackage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (drpduration.SelectedIndex > 0)
            {
                dbconn();
                com = new SqlCommand("select amount from packages where packageid=@packageid", con);
                com.Parameters.AddWithValue("@packageid", Convert.ToString(drppackage.SelectedValue.Trim()));
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    amt = Convert.ToInt32(dr["amount"]);
                }
                dr.Close();
                con.Close();
                txtamount.Text = Convert.ToString(amt * Convert.ToInt32(drpduration.SelectedValue.Trim()));
            }
        }
        /// <summary>
        /// Fills the approval panel from the row named by both query keys and keeps its package id
        /// in hfpackageid, which Button5_Click passes to the approval procedure.
        /// </summary>
        private void getdata()
        {
            dbconn();
            com = new SqlCommand("select * from subscription where subscriptionid=@subscriptionid and userid=@userid", con);
            com.Parameters.AddWithValue("@subscriptionid", Convert.ToString(Request.QueryString["subscriptionid"]) ?? string.Empty);
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? string.Empty);
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                txtpackage.Text = Convert.ToString(dr["packagename"]).Trim();
                txtuser.Text = Convert.ToString(dr["username"]).Trim();
                txtusermob.Text = Convert.ToString(dr["mob"]).Trim();
                txtduration.Text = Convert.ToString(dr["duration"]).Trim();
                txtamt.Text = Convert.ToString(dr["amount"]).Trim();
                hfpackageid.Value = Convert.ToString(dr["packageid"]).Trim();
            }
            dr.Close();
            con.Close();
        }
        /// <summary>
        /// Static page method callable from client script, so it cannot use the instance fields and
        /// opens its own connection to inst. Matches dboy rows whose first name or mobile starts
        /// with prefix; each result reads first name, last name, mobile in brackets, a hyphen and
        /// the mobile again, for example "A B (123)-123".
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] getdboy(string prefix)
        {

            List<string> cust = new List<string>();
            using (SqlConnection con = new SqlConnection())
            {
                con.ConnectionString = Convert.ToString(ConfigurationManager.ConnectionStrings["inst"]);
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "select * from dboy where dboyfname like @SearchText + '%' or dboymob like @SearchText + '%'";
                    // The prefix is bound as a parameter and the % is appended in SQL, so % or _
                    // inside the prefix still act as LIKE wildcards.
                    cmd.Parameters.AddWithValue("@SearchText", prefix);
                    cmd.Connection = con;
                    con.Open();

                    using (SqlDataReader sdr = cmd.ExecuteReader())
                    {
                        while (sdr.Read())
                        {
                            cust.Add(string.Format("{0}-{1}", Convert.ToString(sdr["dboyfname"]).Trim() + " " + Convert.ToString(sdr["dboylname"]).Trim() + " (" + Convert.ToString(sdr["dboymob"]).Trim() + ")", sdr["dboymob"]));
                        }
                    }
                    con.Close();
                }
            }
            return cust.ToArray();
        }
        /// <summary>
        /// Fills the name and mobile boxes from the dboy row whose mobile equals the hfdboymob
        /// value; first and last names are joined with no space between them.
        /// </summary>
        protected void txtdboy_TextChanged(object sender, EventArgs e)
        {
            instadb();
            com = new SqlCommand("select dboyfname,dboylname,dboymob from dboy where dboymob=@dboymob", con);
            com.Parameters.AddWithValue("@dboymob", hfdboymob.Value.Trim());
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                txtdboy.Text = Convert.ToString(dr["dboyfname"]).Trim() + Convert.ToString(dr["dboylname"]).Trim();
                txtdboymob.Text = Convert.ToString(dr["dboymob"]);

            }
            dr.Close();
            con.Close();
        }

        /// <summary>
        /// Acts only when a status other than the first drpstatus entry is chosen, otherwise the
        /// click does nothing. It inserts through prcsubsapvassign with apvid "0", combining the
        /// panel fields, hfpackageid and the query keys, then messages the subscriber's mobile and
        /// redirects to the list.
        /// </summary>
        protected void Button5_Click(object sender, EventArgs e)
        {
            if(drpstatus.SelectedIndex > 0)
            {
                dbconn();
                SqlCommand com = new SqlCommand();
                com = new SqlCommand("prcsubsapvassign", con);
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddWithValue("@apvid ", "0");
                com.Parameters.AddWithValue("@packageid ", Convert.ToString(hfpackageid.Value).Trim() );
                com.Parameters.AddWithValue("@packagename ",Convert.ToString(txtpackage.Text).Trim());
                com.Parameters.AddWithValue("@username ", Convert.ToString(txtuser.Text).Trim());
                // Convert.ToString of a missing query key returns null, so Trim here throws unless
                // userid and subscriptionid are in the URL.
                com.Parameters.AddWithValue("@userid ", Convert.ToString(Request.QueryString["userid"]).Trim());
                com.Parameters.AddWithValue("@subscriptionid ", Convert.ToString(Request.QueryString["subscriptionid"]).Trim());
                com.Parameters.AddWithValue("@usermob ", Convert.ToString(txtusermob.Text).Trim());
                com.Parameters.AddWithValue("@dboyname ", Convert.ToString(txtdboy.Text).Trim());
                com.Parameters.AddWithValue("@dboymob ", Convert.ToString(txtdboymob.Text).Trim());
                com.Parameters.AddWithValue("@amount ", Convert.ToString(txtamt.Text).Trim());
                com.Parameters.AddWithValue("@duration ",Convert.ToString(txtduration.Text).Trim());
                com.Parameters.AddWithValue("@apvstatus ", Convert.ToString(drpstatus.SelectedValue.Trim()));
                com.Parameters.AddWithValue("@apvremark ", Convert.ToString(txtrmk.Text).Trim());
                com.Parameters.AddWithValue("@exetype ", "insert");
                com.ExecuteNonQuery();
                con.Close();
                sms.sendwamsg("+91" + txtusermob.Text.Trim(), " Congrats !! " + txtuser.Text.Trim() + " , Your Subscription for package : " + txtpackage.Text.Trim() + ", of dureation " + txtduration.Text.Trim() + "months, amount ₹" + txtamt.Text.Trim() + " Approved.");
                Response.Redirect("subscription.aspx");
            }
        }
    }
}
