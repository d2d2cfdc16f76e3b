/*
 * Administers user records: a paged list from the userdtls table, and a form that adds, edits or
 * deletes a user through the one stored procedure prcuserdtls, whose @exetype parameter picks
 * insert, update or delete. On first load the "exe" query-string value chooses the mode: "edit" or
 * "delete" fill the form from userdtls and useraddress, and "close" returns to the list. Session
 * keys "userpic", "lat" and "long" carry the photo path and coordinates from that load, or from an
 * upload, to the later save postback. Each save path clears those keys and redirects back to the
 * bare page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data.SqlTypes;
using System.Data;
using AjaxControlToolkit;  

namespace Cosmetics.admin
{
    public partial class alluser : System.Web.UI.Page
    {

        /// <summary>
        /// com, con and dr are shared by every method; dbconn replaces con with a fresh open
        /// connection, so each caller must close it before another method opens the next one.
        /// </summary>
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;
        /// <summary>
        /// sms.chkcookies runs on every request, including postbacks. On the first request only,
        /// loadpincode must fill the pincode list before showdata writes into its selected item,
        /// and closeform then applies exe=close.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.chkcookies();
            if (!IsPostBack)
            {
                loadpackages();
                loadpincode();
                showdata();
                closeform();
            }
        }

        /// <summary>
        /// Opens a new connection from the "cs" connection string and stores it in con; the caller
        /// owns closing it.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        /// <summary>
        /// Handles a page change from the pager: it sets the new start row and page size without
        /// rebinding (false), then loadpackages rebinds. For example, StartRowIndex 20 with
        /// MaximumRows 10 shows rows 21 to 30.
        /// </summary>
        protected void opc1(object sender, System.Web.UI.WebControls.PagePropertiesChangingEventArgs e)
        {
            ((System.Web.UI.WebControls.DataPager)lvacpackages.FindControl("DataPager1")).SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadpackages();
        }

        /// <summary>
        /// Binds every userdtls row to the list, newest first by descending sl, and leaves paging
        /// to DataPager1. Any exception is swallowed after the connection is closed, which leaves
        /// the list empty.
        /// </summary>
        private void loadpackages()
        {
            try
            {
                lvacpackages.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from userdtls order by sl desc ";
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
            catch (Exception)
            {
                con.Close();
            }
        }

        /// <summary>
        /// Switches to a blank form for a new user by showing the form and hiding the list and
        /// header.
        /// </summary>
        protected void btadduser(object sender, EventArgs e)
        {
            divform.Visible = true;
            divlistview.Visible = false;
            divhead.Visible = false;
        }

        /// <summary>
        /// Saves an uploaded image under /admin/photo/userpic/ and records its site path in
        /// Session["userpic"], where btsave or btupdate read it.
        /// </summary>
        protected void picupload(object sender, AjaxFileUploadEventArgs e)
        {
            // GetFileName drops any client-side path, and the 32-hex-digit GUID prefix ("N"
            // format) keeps names unique, so "C:\pics\me.png" becomes "<guid>_me.png".
            string filename = Guid.NewGuid().ToString("N") + "_" + System.IO.Path.GetFileName(e.FileName);
            if (!MimeMapping.GetMimeMapping(filename).StartsWith("image/", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            AjaxFileUpload1.SaveAs(Server.MapPath(@"/admin/photo/userpic/" + filename + ""));
            Session["userpic"] = "/admin/photo/userpic/" + filename.Trim() + "";
        }

        protected void btsave(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmp = new SqlCommand();
            cmp = new SqlCommand("prcuserdtls", con);
            cmp.CommandType = CommandType.StoredProcedure;
            cmp.Parameters.AddWithValue("@userid ", "0");
            cmp.Parameters.AddWithValue("@fname ", Convert.ToString(txtfname.Text).Trim());
            cmp.Parameters.AddWithValue("@lname ", Convert.ToString(txtlname.Text).Trim());
            cmp.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            cmp.Parameters.AddWithValue("@mail ", Convert.ToString(txtmail.Text).Trim());
            cmp.Parameters.AddWithValue("@photo ", Convert.ToString(Session["userpic"]).Trim());
            cmp.Parameters.AddWithValue("@dob ", Convert.ToString(txtdob.Text).Trim());
            cmp.Parameters.AddWithValue("@agegroup ", Convert.ToString(drpagegroup.SelectedItem.Text).Trim());
            cmp.Parameters.AddWithValue("@gender ", Convert.ToString(drpgender.SelectedValue).Trim());
            cmp.Parameters.AddWithValue("@usertype ", Convert.ToString(drpusertype.SelectedItem.Text).Trim());
            cmp.Parameters.AddWithValue("@userstatus ", Convert.ToString(drpuserstatus.SelectedItem.Text).Trim());
            cmp.Parameters.AddWithValue("@pass ", Convert.ToString(txtpass.Text).Trim());
            cmp.Parameters.AddWithValue("@uadd ", Convert.ToString(txtadd.Text).Trim());
            cmp.Parameters.AddWithValue("@pincode ", Convert.ToString(drppincode.SelectedValue).Trim());
            cmp.Parameters.AddWithValue("@bloodgroups ", Convert.ToString(drpbloodgroup.SelectedItem.Text).Trim());
            // Users added here have no coordinates, so latitude and longitude both carry the fixed
            // text "Admin add".
            cmp.Parameters.AddWithValue("@lat ", "Admin add");
            cmp.Parameters.AddWithValue("@long ", "Admin add");
            cmp.Parameters.AddWithValue("@exetype ", "insert");
            cmp.ExecuteNonQuery();
            con.Close();
            // Clearing these keys keeps this user's photo and coordinates out of the next form.
            Session.Remove("userpic");
            Session.Remove("lat");
            Session.Remove("long");
            // The message goes to the mobile number with "+91" prefixed, and the first and last
            // names are joined with no space between them.
            sms.sendwamsg("+91" + txtmob.Text.Trim(), " Congrats !! " + txtfname.Text.Trim() + txtlname.Text.Trim() + " , Now You are our FRIEND. ");
            // Redirect ends the request and reloads the list with no query string.
            Response.Redirect("alluser.aspx");
        }

       /// <summary>
       /// Restores the list view when the query string has exe=close.
       /// </summary>
       private void closeform()
        {
            if (Request.QueryString["exe"] == "close")
            {
                divform.Visible = false;
                divlistview.Visible = true;
                divhead.Visible = true;
            }
        }

        /// <summary>
        /// Fills the form for the user named by the userid query string when exe is "edit" or
        /// "delete". The two branches differ only in which action button they reveal, Button3 or
        /// Button4, and any other exe value leaves the page unchanged.
        /// </summary>
        private void showdata()
        {

            if (Request.QueryString["exe"] == "edit")
            {
                divlistview.Visible = false;
                divhead.Visible = false;
                divform.Visible = true;
                Button2.Visible = false;
                Button3.Visible = true;

                dbconn();
                com = new SqlCommand("select * from userdtls where userid=@userid", con);
                // A missing userid becomes an empty string, which matches no row and leaves the
                // form blank.
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
                 dr = com.ExecuteReader();
                // If several rows match, only the last one's values remain in the controls.
                while (dr.Read())
                {
                    drpusertype.SelectedValue = Convert.ToString(dr["usertype"]).Trim();
                    // When the stored gender is not a list value, FindByValue returns null and
                    // IndexOf(null) gives -1. SelectedIndex -1 then clears the selection instead
                    // of throwing.
                    drpgender.SelectedIndex = drpgender.Items.IndexOf(drpgender.Items.FindByValue(Convert.ToString(dr["gender"]).Trim()));
                    txtfname.Text = Convert.ToString(dr["fname"]).Trim();
                    txtlname.Text = Convert.ToString(dr["lname"]).Trim();
                    txtmob.Text = Convert.ToString(dr["mob"]).Trim();
                    txtmail.Text= Convert.ToString(dr["mail"]).Trim();
                    txtdob.Text = Convert.ToString(dr["dob"]).Trim();
                    drpuserstatus.SelectedValue = Convert.ToString(dr["userstatus"]).Trim();
                    txtpass.Text = Convert.ToString(dr["pass"]).Trim();
                    // Keeping the stored path in session lets btupdate save the current photo
                    // again when no new image is uploaded.
                    Session["userpic"]= Convert.ToString(dr["photo"]).Trim();
                    imgphoto.ImageUrl = Convert.ToString(dr["photo"]).Trim();
                    // These lines rename the currently selected item (the first item on a fresh
                    // load) to the stored text rather than selecting a matching item. btupdate
                    // reads them back through SelectedItem.Text.
                    drpbloodgroup.SelectedItem.Text = Convert.ToString(dr["bloodgroups"]);
                    drpagegroup.SelectedItem.Text= Convert.ToString(dr["agegroup"]);
                }
                // The first reader must be closed before the second command runs on the same
                // connection.
                dr.Close();
                // A user with no stored photo gets a default icon image.
                if (imgphoto.ImageUrl == "")
                {
                    imgphoto.ImageUrl = "https://img.icons8.com/fluency/96/person-male.png";
                }
                // The address table supplies the pincode, street address and coordinates. Latitude
                // and longitude go to session so btupdate and btdelete can send them back
                // unchanged.
                com = new SqlCommand("select * from useraddress where userid=@userid", con);
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    // The pincode list is filled the same way, by renaming its selected
                    // placeholder item to the stored pincode.
                    drppincode.SelectedItem.Text= Convert.ToString(dr["pincode"]).Trim();
                    txtadd.Text= Convert.ToString(dr["uadd"]).Trim();
                    Session["lat"] = Convert.ToString(dr["lat"]).Trim();
                    Session["long"]= Convert.ToString(dr["long"]).Trim();
                }
                dr.Close();
                con.Close();
            }

            // Loads the same data as the edit branch but reveals Button4 for deletion.
            if (Request.QueryString["exe"] == "delete")
            {
                divlistview.Visible = false;
                divhead.Visible = false;
                divform.Visible = true;
                Button2.Visible = false;
                Button4.Visible = true;

                dbconn();
                com = new SqlCommand("select * from userdtls where userid=@userid", con);
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    drpusertype.SelectedValue = Convert.ToString(dr["usertype"]).Trim();
                    drpgender.SelectedIndex = drpgender.Items.IndexOf(drpgender.Items.FindByValue(Convert.ToString(dr["gender"]).Trim()));
                    txtfname.Text = Convert.ToString(dr["fname"]).Trim();
                    txtlname.Text = Convert.ToString(dr["lname"]).Trim();
                    txtmob.Text = Convert.ToString(dr["mob"]).Trim();
                    txtmail.Text = Convert.ToString(dr["mail"]).Trim();
                    txtdob.Text = Convert.ToString(dr["dob"]).Trim();
                    drpuserstatus.SelectedValue = Convert.ToString(dr["userstatus"]).Trim();
                    txtpass.Text = Convert.ToString(dr["pass"]).Trim();
                    Session["userpic"] = Convert.ToString(dr["photo"]).Trim();
                    imgphoto.ImageUrl = Convert.ToString(dr["photo"]).Trim();
                    drpbloodgroup.SelectedItem.Text = Convert.ToString(dr["bloodgroups"]);
                    drpagegroup.SelectedItem.Text = Convert.ToString(dr["agegroup"]);
                }
                dr.Close();
                if (imgphoto.ImageUrl == "")
                {
                    imgphoto.ImageUrl = "https://img.icons8.com/fluency/96/person-male.png";
                }
                com = new SqlCommand("select * from useraddress where userid=@userid", con);
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    drppincode.SelectedItem.Text = Convert.ToString(dr["pincode"]).Trim();
                    txtadd.Text = Convert.ToString(dr["uadd"]).Trim();
                    Session["lat"] = Convert.ToString(dr["lat"]).Trim();
                    Session["long"] = Convert.ToString(dr["long"]).Trim();
                }
                dr.Close();
                con.Close();
            }
        }



        protected void btupdate(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmp = new SqlCommand();
            cmp = new SqlCommand("prcuserdtls", con);
            cmp.CommandType = CommandType.StoredProcedure;
            cmp.Parameters.AddWithValue("@userid ", Convert.ToString(Request.QueryString["userid"]));
            cmp.Parameters.AddWithValue("@fname ", Convert.ToString(txtfname.Text).Trim());
            cmp.Parameters.AddWithValue("@lname ", Convert.ToString(txtlname.Text).Trim());
            cmp.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            cmp.Parameters.AddWithValue("@mail ", Convert.ToString(txtmail.Text).Trim());
            cmp.Parameters.AddWithValue("@photo ", Convert.ToString(Session["userpic"]).Trim());
            cmp.Parameters.AddWithValue("@dob ", Convert.ToString(txtdob.Text).Trim());
            cmp.Parameters.AddWithValue("@agegroup ", Convert.ToString(drpagegroup.SelectedItem.Text).Trim());
            cmp.Parameters.AddWithValue("@bloodgroups ", Convert.ToString(drpbloodgroup.SelectedItem.Text).Trim());
            cmp.Parameters.AddWithValue("@gender ", Convert.ToString(drpgender.SelectedValue).Trim());
            cmp.Parameters.AddWithValue("@usertype ", Convert.ToString(drpusertype.SelectedValue).Trim());
            cmp.Parameters.AddWithValue("@userstatus ", Convert.ToString(drpuserstatus.SelectedValue).Trim());
            cmp.Parameters.AddWithValue("@pass ", Convert.ToString(txtpass.Text).Trim());
            cmp.Parameters.AddWithValue("@uadd ", Convert.ToString(txtadd.Text).Trim());
            // Pincode is read from the selected item's text because showdata wrote the stored
            // pincode into that text.
            cmp.Parameters.AddWithValue("@pincode ", Convert.ToString(drppincode.SelectedItem.Text).Trim());
            cmp.Parameters.AddWithValue("@lat ", Convert.ToString(Session["lat"]).Trim());
            cmp.Parameters.AddWithValue("@long ", Convert.ToString(Session["long"]).Trim());
            cmp.Parameters.AddWithValue("@exetype ", "update");
            cmp.ExecuteNonQuery();
            con.Close();
            Session.Remove("userpic");
            Session.Remove("lat");
            Session.Remove("long");
            Response.Redirect("alluser.aspx");
        }

        protected void btdelete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand cmp = new SqlCommand();
            cmp = new SqlCommand("prcuserdtls", con);
            cmp.CommandType = CommandType.StoredProcedure;
            cmp.Parameters.AddWithValue("@userid ", Convert.ToString(Request.QueryString["userid"]));
            cmp.Parameters.AddWithValue("@fname ", Convert.ToString(txtfname.Text).Trim());
            cmp.Parameters.AddWithValue("@lname ", Convert.ToString(txtlname.Text).Trim());
            cmp.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            cmp.Parameters.AddWithValue("@mail ", Convert.ToString(txtmail.Text).Trim());
            cmp.Parameters.AddWithValue("@photo ", Convert.ToString(Session["userpic"]).Trim());
            cmp.Parameters.AddWithValue("@dob ", Convert.ToString(txtdob.Text).Trim());
            cmp.Parameters.AddWithValue("@agegroup ", Convert.ToString(drpagegroup.SelectedItem.Text).Trim());
            cmp.Parameters.AddWithValue("@bloodgroups ", Convert.ToString(drpbloodgroup.SelectedItem.Text).Trim());
            cmp.Parameters.AddWithValue("@gender ", Convert.ToString(drpgender.SelectedValue).Trim());
            cmp.Parameters.AddWithValue("@usertype ", Convert.ToString(drpusertype.SelectedValue).Trim());
            cmp.Parameters.AddWithValue("@userstatus ", Convert.ToString(drpuserstatus.SelectedValue).Trim());
            cmp.Parameters.AddWithValue("@pass ", Convert.ToString(txtpass.Text).Trim());
            cmp.Parameters.AddWithValue("@uadd ", Convert.ToString(txtadd.Text).Trim());
            cmp.Parameters.AddWithValue("@pincode ", Convert.ToString(drppincode.SelectedValue).Trim());
            cmp.Parameters.AddWithValue("@lat ", Convert.ToString(Session["lat"]).Trim());
            cmp.Parameters.AddWithValue("@long ", Convert.ToString(Session["long"]).Trim());
            cmp.Parameters.AddWithValue("@exetype ", "delete");
            cmp.ExecuteNonQuery();
            con.Close();
            Session.Remove("userpic");
            Session.Remove("lat");
            Session.Remove("long");
            Response.Redirect("alluser.aspx");
        }

        /// <summary>
        /// Binds every pincode row whose pinstatus is 'Active', using the pincode as both the text
        /// and the value.
        /// </summary>
        public void loadpincode()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!IsPostBack)
            {
                // The using block disposes the connection even if binding throws.
                using (con)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM  addpincode where pinstatus='Active' "))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = con;
                        con.Open();
                        // DataBind consumes the reader before Close is called.
                        drppincode.DataSource = cmd.ExecuteReader();
                        drppincode.DataTextField = "pincode";
                        drppincode.DataValueField = "pincode";
                        drppincode.DataBind();
                        con.Close();
                    }
                }
                // The placeholder is inserted after DataBind because binding replaces the items.
                // It ends up at index 0 with value "0".
                drppincode.Items.Insert(0, new ListItem("Select Pincode", "0"));
            }
        }
    }
}
