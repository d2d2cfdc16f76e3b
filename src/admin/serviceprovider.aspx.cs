/*
 * Manages service-provider records for an admin. On first load it fills a paged list and the
 * pincode and category dropdowns. A query string "exe" of "edit" or "delete" switches to the form,
 * filled from the serviceprovider and useraddress tables. Image uploads and the edit/delete loader
 * put file paths into session keys (sppic, sptl, aadhar, spdl, sppan), which update, delete and
 * insert read and then remove. Adding is two steps: btsave sends a four-digit code by HTTP POST
 * and keeps it in Session["otp"], and Button5_Click inserts through prcserviceprovider only when
 * the typed code matches.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cosmetics.admin
{
    public partial class serviceprovider : System.Web.UI.Page
    {
        /// <summary>
        /// Shared command, connection and reader reused across methods; each method that queries
        /// replaces them before use.
        /// </summary>
        SqlCommand com;
        /// <summary>
        /// Replaced by dbconn, loadpincode and loadcato each time they run, so a method must open
        /// its own connection rather than rely on one left by another.
        /// </summary>
        SqlConnection con;
        SqlDataReader dr;
        /// <summary>
        /// Set by executewaapi; the value checked on the later postback is the copy in
        /// Session["otp"], because page fields are rebuilt on every request.
        /// </summary>
        public String otpstring;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is loaded.
            sms.chkcookies();
            // Binding only on the first request keeps postbacks working from view state; rebinding
            // the dropdowns on a postback would reset the chosen items before the click handlers
            // read them.
            if (!IsPostBack)
            {
                loadsp();
                loadpincode();
                loadcato();
                // showdata acts only for exe=edit or exe=delete and closeform only for exe=close,
                // so at most one of them changes the panels for a given query string.
                showdata();
                closeform();
                // Hides the OTP panel so that it shows only after executewaapi makes it visible.
                modalclose();

            }
        }
        /// <summary>
        /// Opens a fresh connection from the "cs" connection string into the shared field; the
        /// caller is responsible for closing it.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        /// <summary>
        /// Pager event for the list: stores the new start row and page size, then rebinds, because
        /// the list is bound from a freshly filled DataTable that the pager slices. With a page
        /// size of 10, moving to page 3 gives StartRowIndex 20.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            // set new properties to the pager
            (lvacsp.FindControl("DataPager1") as DataPager).SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            // rebind the listview
            loadsp();
        }
        /// <summary>
        /// Loads every serviceprovider row, ordered by sl descending, and binds it to the list; the
        /// DataPager picks the visible page from that full set. Any exception is caught, the
        /// connection is closed, and the page goes on rendering without a rebound list.
        /// </summary>
        private void loadsp()
        {
            try
            {
                lvacsp.Items.Clear();
                dbconn();
                using (SqlCommand cm1 = new SqlCommand())
                {
                    cm1.CommandText = "SELECT * from serviceprovider order by sl desc ";

                    cm1.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cm1))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);

                        lvacsp.DataSource = dt;
                        lvacsp.DataBind();
                    }

                }
                con.Close();
            }
            catch (Exception ex)
            {
                con.Close();
            }
        }
        /// <summary>
        /// Shows an empty form for a new provider and hides the list; nothing is loaded, so the
        /// save button keeps its markup visibility.
        /// </summary>
        protected void btadduser(object sender, EventArgs e)
        {
            divform.Visible = true;
            divlistview.Visible = false;
            divhead.Visible = false;
        }
        /// <summary>
        /// Saving does not write to the database. It only sends the confirmation code, and the
        /// insert happens in Button5_Click once the code is confirmed.
        /// </summary>
        protected void btsave(object sender, EventArgs e)
        {
            executewaapi();
        }
        /// <summary>
        /// Returns to the list view when exe=close; other values leave the panel visibility set by
        /// the markup or by showdata.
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
        /// The edit and delete branches load the same record and fill the same controls. They
        /// differ only in which button they show: Button3 for edit, Button4 for delete, with
        /// Button2 hidden in both. A missing spid becomes "", and when no row matches, the fields
        /// stay empty and the default image is shown. When several rows match, the last one read
        /// wins.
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
                com = new SqlCommand("select * from serviceprovider where spid=@spid", con);
                com.Parameters.AddWithValue("@spid", Convert.ToString(Request.QueryString["spid"]) ?? "");
                // This reader must be closed before the next command runs on the same connection,
                // which allows one open reader at a time.
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    drpbusinesscato.SelectedItem.Value = Convert.ToString(dr["catoid"]).Trim();
                    drpbusinesscato.SelectedItem.Text = Convert.ToString(dr["catoname"]).Trim();
                    txtproviderna.Text = Convert.ToString(dr["spname"]).Trim();
                    txtmob.Text = Convert.ToString(dr["spmob"]).Trim();
                    txtmail.Text = Convert.ToString(dr["spmail"]).Trim();
                    txtfssaino.Text = Convert.ToString(dr["fssaino"]).Trim();
                    drpuserstatus.SelectedItem.Text = Convert.ToString(dr["spstatus"]).Trim();
                    txttradeno.Text = Convert.ToString(dr["tradeno"]).Trim();
                    txtaadhar.Text = Convert.ToString(dr["aadharno"]).Trim();

                    txtpan.Text = Convert.ToString(dr["panno"]).Trim();
                    txtdl.Text = Convert.ToString(dr["dlno"]).Trim();
                    txtaccno.Text = Convert.ToString(dr["spaccno"]).Trim();
                    txtaccna.Text = Convert.ToString(dr["spaccname"]).Trim();
                    txtifsc.Text = Convert.ToString(dr["spaccifsc"]).Trim();
                    txtpasscode.Text = Convert.ToString(dr["passcode"]).Trim();
                    txtcommission.Text = Convert.ToString(dr["commision"]).Trim();
                    drpcomtype.SelectedValue= Convert.ToString(dr["commisiontype"]).Trim();
                    imgphoto.ImageUrl = Convert.ToString(dr["sphoto"]).Trim();
                    // Keeps the stored file paths in session so that an update or delete without a
                    // new upload still sends the existing paths; a new upload overwrites the
                    // matching key.
                    Session["sppic"] = Convert.ToString(dr["sphoto"]).Trim();
                    Session["sptl"] = Convert.ToString(dr["tradepic"]).Trim();
                    Session["aadhar"] = Convert.ToString(dr["aadharpic"]).Trim();
                    Session["spdl"] = Convert.ToString(dr["dlpic"]).Trim();
                    Session["sppan"] = Convert.ToString(dr["panpic"]).Trim();
                }
                dr.Close();
                // Shows a fixed default image when the record has no photo; the session key keeps
                // the empty value, so the default image is never written back.
                if (imgphoto.ImageUrl == "")
                {
                    imgphoto.ImageUrl = "https://img.icons8.com/fluency/96/person-male.png";
                }

                // The address row is keyed by userid, and the provider's spid is used as that
                // userid.
                com = new SqlCommand("select * from useraddress where userid=@userid", con);
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["spid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    drppincode.SelectedItem.Text = Convert.ToString(dr["pincode"]).Trim();
                    txtadd.Text = Convert.ToString(dr["uadd"]).Trim();

                }
                dr.Close();
                con.Close();

            }
            // Loads the same data as the edit branch so that the delete procedure call later
            // receives the full set of field values.
            if (Request.QueryString["exe"] == "delete")
            {
                divlistview.Visible = false;
                divhead.Visible = false;
                divform.Visible = true;
                Button2.Visible = false;
                Button4.Visible = true;

                dbconn();
                com = new SqlCommand("select * from serviceprovider where spid=@spid", con);
                com.Parameters.AddWithValue("@spid", Convert.ToString(Request.QueryString["spid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    drpbusinesscato.SelectedItem.Value = Convert.ToString(dr["catoid"]).Trim();
                    drpbusinesscato.SelectedItem.Text = Convert.ToString(dr["catoname"]).Trim();
                    txtproviderna.Text = Convert.ToString(dr["spname"]).Trim();
                    txtmob.Text = Convert.ToString(dr["spmob"]).Trim();
                    txtmail.Text = Convert.ToString(dr["spmail"]).Trim();
                    txtfssaino.Text = Convert.ToString(dr["fssaino"]).Trim();
                    drpuserstatus.SelectedItem.Text = Convert.ToString(dr["spstatus"]).Trim();
                    txttradeno.Text = Convert.ToString(dr["tradeno"]).Trim();
                    txtaadhar.Text = Convert.ToString(dr["aadharno"]).Trim();

                    txtpan.Text = Convert.ToString(dr["panno"]).Trim();
                    txtdl.Text = Convert.ToString(dr["dlno"]).Trim();
                    txtaccno.Text = Convert.ToString(dr["spaccno"]).Trim();
                    txtaccna.Text = Convert.ToString(dr["spaccname"]).Trim();
                    txtifsc.Text = Convert.ToString(dr["spaccifsc"]).Trim();
                    imgphoto.ImageUrl = Convert.ToString(dr["sphoto"]).Trim();
                    txtpasscode.Text = Convert.ToString(dr["passcode"]).Trim();
                    txtcommission.Text = Convert.ToString(dr["commision"]).Trim();
                    drpcomtype.SelectedValue = Convert.ToString(dr["commisiontype"]).Trim();
                    Session["sppic"] = Convert.ToString(dr["sphoto"]).Trim();
                    Session["sptl"] = Convert.ToString(dr["tradepic"]).Trim();
                    Session["aadhar"] = Convert.ToString(dr["aadharpic"]).Trim();
                    Session["spdl"] = Convert.ToString(dr["dlpic"]).Trim();
                    Session["sppan"] = Convert.ToString(dr["panpic"]).Trim();
                }
                dr.Close();
                if (imgphoto.ImageUrl == "")
                {
                    imgphoto.ImageUrl = "https://img.icons8.com/fluency/96/person-male.png";
                }

                com = new SqlCommand("select * from useraddress where userid=@userid", con);
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["spid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    drppincode.SelectedItem.Text = Convert.ToString(dr["pincode"]).Trim();
                    txtadd.Text = Convert.ToString(dr["uadd"]).Trim();

                }
                dr.Close();
                con.Close();

            }
        }
        /// <summary>
        /// Sends every form field, plus exetype "update", to prcserviceprovider. spid comes from
        /// the query string, so the page must have been opened with exe=edit and an spid. The image
        /// paths come from session, as set by showdata or by a later upload. Convert.ToDecimal
        /// throws on an empty or non-numeric commission, and that exception is not caught.
        /// </summary>
        protected void btupdate(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com;
            com = new SqlCommand("prcserviceprovider", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@spid ", Convert.ToString(Request.QueryString["spid"]));
            com.Parameters.AddWithValue("@catoid ", Convert.ToString(drpbusinesscato.SelectedValue).Trim());
            com.Parameters.AddWithValue("@catoname ", Convert.ToString(drpbusinesscato.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@spname ", Convert.ToString(txtproviderna.Text).Trim());
            com.Parameters.AddWithValue("@spmob ", Convert.ToString(txtmob.Text).Trim());
            com.Parameters.AddWithValue("@spmail ", Convert.ToString(txtmail.Text).Trim());
            // ListItem's ToString returns its Text, so the status is sent as the displayed text,
            // which matches how showdata writes spstatus into SelectedItem.Text.
            com.Parameters.AddWithValue("@spstatus ", Convert.ToString(drpuserstatus.SelectedItem).Trim());
            com.Parameters.AddWithValue("@fssaino ", Convert.ToString(txtfssaino.Text).Trim());
            com.Parameters.AddWithValue("@sphoto ", Convert.ToString(Session["sppic"]).Trim());
            com.Parameters.AddWithValue("@tradeno ", Convert.ToString(txttradeno.Text).Trim());
            com.Parameters.AddWithValue("@tradepic ", Convert.ToString(Session["sptl"]).Trim());
            com.Parameters.AddWithValue("@aadharno ", Convert.ToString(txtaadhar.Text).Trim());
            com.Parameters.AddWithValue("@aadharpic ", Convert.ToString(Session["aadhar"]).Trim());
            com.Parameters.AddWithValue("@panno ", Convert.ToString(txtpan.Text).Trim());
            com.Parameters.AddWithValue("@panpic ", Convert.ToString(Session["sppan"]).Trim());
            com.Parameters.AddWithValue("@dlno ", Convert.ToString(txtdl.Text).Trim());
            com.Parameters.AddWithValue("@dlpic ", Convert.ToString(Session["spdl"]).Trim());
            com.Parameters.AddWithValue("@spaddress ", Convert.ToString(txtadd.Text).Trim());
            com.Parameters.AddWithValue("@sppin ", Convert.ToString(drppincode.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@spaccno ", Convert.ToString(txtaccno.Text).Trim());
            com.Parameters.AddWithValue("@spaccname ", Convert.ToString(txtaccna.Text).Trim());
            com.Parameters.AddWithValue("@spaccifsc ", Convert.ToString(txtifsc.Text).Trim());
            com.Parameters.AddWithValue("@passcode ", Convert.ToString(txtpasscode.Text).Trim());
            com.Parameters.AddWithValue("@commisiontype ", Convert.ToString(drpcomtype.SelectedValue).Trim());
            com.Parameters.AddWithValue("@commision ", Convert.ToDecimal(txtcommission.Text));
            com.Parameters.AddWithValue("@exetype ", "update");
            com.ExecuteNonQuery();

            con.Close();
            // Clears the image paths so that the next record starts without stale values; the
            // redirect has no query string, so the page reopens in list mode.
            Session.Remove("sppic");
            Session.Remove("sptl");
            Session.Remove("aadhar");
            Session.Remove("spdl");
            Session.Remove("sppan");
            Response.Redirect("serviceprovider.aspx");
        }
        protected void btdelete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand com;
            com = new SqlCommand("prcserviceprovider", con);
            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.AddWithValue("@spid ", Convert.ToString(Request.QueryString["spid"]));
            com.Parameters.AddWithValue("@catoid ", Convert.ToString(drpbusinesscato.SelectedValue).Trim());
            com.Parameters.AddWithValue("@catoname ", Convert.ToString(drpbusinesscato.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@spname ", Convert.ToString(txtproviderna.Text).Trim());
            com.Parameters.AddWithValue("@spmob ", Convert.ToString(txtmob.Text).Trim());
            com.Parameters.AddWithValue("@spmail ", Convert.ToString(txtmail.Text).Trim());
            com.Parameters.AddWithValue("@spstatus ", Convert.ToString(drpuserstatus.SelectedItem).Trim());
            com.Parameters.AddWithValue("@fssaino ", Convert.ToString(txtfssaino.Text).Trim());
            com.Parameters.AddWithValue("@sphoto ", Convert.ToString(Session["sppic"]).Trim());
            com.Parameters.AddWithValue("@tradeno ", Convert.ToString(txttradeno.Text).Trim());
            com.Parameters.AddWithValue("@tradepic ", Convert.ToString(Session["sptl"]).Trim());
            com.Parameters.AddWithValue("@aadharno ", Convert.ToString(txtaadhar.Text).Trim());
            com.Parameters.AddWithValue("@aadharpic ", Convert.ToString(Session["aadhar"]).Trim());
            com.Parameters.AddWithValue("@panno ", Convert.ToString(txtpan.Text).Trim());
            com.Parameters.AddWithValue("@panpic ", Convert.ToString(Session["sppan"]).Trim());
            com.Parameters.AddWithValue("@dlno ", Convert.ToString(txtdl.Text).Trim());
            com.Parameters.AddWithValue("@dlpic ", Convert.ToString(Session["spdl"]).Trim());
            com.Parameters.AddWithValue("@spaddress ", Convert.ToString(txtadd.Text).Trim());
            com.Parameters.AddWithValue("@sppin ", Convert.ToString(drppincode.SelectedItem.Text).Trim());
            com.Parameters.AddWithValue("@spaccno ", Convert.ToString(txtaccno.Text).Trim());
            com.Parameters.AddWithValue("@spaccname ", Convert.ToString(txtaccna.Text).Trim());
            com.Parameters.AddWithValue("@spaccifsc ", Convert.ToString(txtifsc.Text).Trim());
            com.Parameters.AddWithValue("@commisiontype ", Convert.ToString(drpcomtype.SelectedValue).Trim());
            com.Parameters.AddWithValue("@commision ", Convert.ToDecimal(txtcommission.Text));
            com.Parameters.AddWithValue("@exetype ", "delete");
            com.Parameters.AddWithValue("@passcode ", Convert.ToString(txtpasscode.Text).Trim());
            com.ExecuteNonQuery();

            con.Close();
            Session.Remove("sppic");
            Session.Remove("sptl");
            Session.Remove("aadhar");
            Session.Remove("spdl");
            Session.Remove("sppan");
            Response.Redirect("serviceprovider.aspx");
        }
        /// <summary>
        /// Binds pincodes as both text and value. The using block disposes the shared connection
        /// field after the bind. The default item is inserted after DataBind so that it ends up at
        /// index 0 and is not cleared by the binding.
        /// </summary>
        public void loadpincode()
        {

            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!IsPostBack)
            {
                using (con)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM  addpincode "))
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
                //Add Default Item in the DropDownList
                drppincode.Items.Insert(0, new ListItem("Select Pincode", "0"));
            }
        }
        /// <summary>
        /// Binds only categories whose catostatus is 'Active', with catoid as the value and
        /// catoname as the text, then puts "Select Category" with value "0" at the top.
        /// </summary>
        public void loadcato()
        {

            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!IsPostBack)
            {
                using (con)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM  businesscato where catostatus='Active' "))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = con;
                        con.Open();
                        drpbusinesscato.DataSource = cmd.ExecuteReader();
                        drpbusinesscato.DataTextField = "catoname";
                        drpbusinesscato.DataValueField = "catoid";
                        drpbusinesscato.DataBind();
                        con.Close();
                    }
                }
                //Add Default Item in the DropDownList
                drpbusinesscato.Items.Insert(0, new ListItem("Select Category", "0"));

            }
        }
        /// <summary>
        /// Async upload handler for the provider photo. The name gets a "N"-format GUID prefix (32
        /// hex digits plus "_"), so "a.jpg" is saved as that prefix followed by a.jpg, and two
        /// files with the same name do not collide. Path.GetFileName drops any directory part of
        /// the client name. The session holds the site-relative path, and MapPath turns it into the
        /// disk location.
        /// </summary>
        protected void picupload(object sender, AjaxControlToolkit.AjaxFileUploadEventArgs e)
        {
            string filename = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(e.FileName);
            upprovider.SaveAs(Server.MapPath("/admin/photo/SP/Sppic/" + filename));
            Session["sppic"] = "/admin/photo/SP/Sppic/" + filename.Trim();
        }
        /// <summary>
        /// Same pattern as picupload, with updl writing to the DL folder under session key spdl.
        /// Uploads arrive in their own requests, so the path reaches the save handlers through
        /// session rather than through control state.
        /// </summary>
        protected void dlupload(object sender, AjaxControlToolkit.AjaxFileUploadEventArgs e)
        {
            string filename = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(e.FileName);
            updl.SaveAs(Server.MapPath("/admin/photo/SP/DL/" + filename));
            Session["spdl"] = "/admin/photo/SP/DL/" + filename.Trim();
        }
        /// <summary>
        /// Same pattern, with uptl writing to the Trade folder under session key sptl.
        /// </summary>
        protected void tradeupload(object sender, AjaxControlToolkit.AjaxFileUploadEventArgs e)
        {
            string filename = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(e.FileName);
            uptl.SaveAs(Server.MapPath("/admin/photo/SP/Trade/" + filename));
            Session["sptl"] = "/admin/photo/SP/Trade/" + filename.Trim();
        }
        /// <summary>
        /// Same pattern, with uppan writing to the Pan folder under session key sppan.
        /// </summary>
        protected void panupload(object sender, AjaxControlToolkit.AjaxFileUploadEventArgs e)
        {
            string filename = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(e.FileName);
            uppan.SaveAs(Server.MapPath("/admin/photo/SP/Pan/" + filename));
            Session["sppan"] = "/admin/photo/SP/Pan/" + filename.Trim();
        }
        /// <summary>
        /// Same pattern, with upaadhar writing to the Aadhar folder under session key aadhar.
        /// </summary>
        protected void aadharupload(object sender, AjaxControlToolkit.AjaxFileUploadEventArgs e)
        {
            string filename = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(e.FileName);
            upaadhar.SaveAs(Server.MapPath("/admin/photo/SP/Aadhar/" + filename));
            Session["aadhar"] = "/admin/photo/SP/Aadhar/" + filename.Trim();
        }
        /// <summary>
        /// Creates a four-digit code, stores it in session, and POSTs a form-encoded message
        /// through the HTTP endpoint set by appSettings "waapiurl". The secret, account and type
        /// also come from appSettings. The OTP panel is made visible only if the request completes,
        /// because GetResponse throws a WebException for error status codes.
        /// </summary>
        public void executewaapi()
        {
            byte[] randomBytes = new byte[4];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }
            // Four random bytes give an unsigned value; % 8999 yields 0..8998 and + 1000 gives
            // 1000..9998, so the code always has four digits. For example, 20000 % 8999 = 2002,
            // which becomes 3002.
            otpstring = Convert.ToString(1000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 8999));
            Session["otp"] = otpstring;
            string accessToken = System.Configuration.ConfigurationManager.AppSettings["waapikey"];
            // The recipient is the mobile number exactly as typed, only trimmed.
            string phoneNumber = txtmob.Text.Trim();  

            string message = "Hi" + txtproviderna.Text.Trim() + " OTP for Confirming your registration as Service Provider in " + System.Configuration.ConfigurationManager.AppSettings["appname"] + " Your OTP is," + otpstring;

            // The message is URL-encoded because it is placed in an
            // application/x-www-form-urlencoded body.
            string encodedMessage = System.Web.HttpUtility.UrlEncode(message);
            // Constructing the request body
            StringBuilder requestBody = new StringBuilder();
            requestBody.AppendFormat("secret={0}", accessToken);
            requestBody.AppendFormat("&recipient={0}", phoneNumber);
            requestBody.AppendFormat("&message={0}", encodedMessage);
            requestBody.AppendFormat("&account={0}", System.Configuration.ConfigurationManager.AppSettings["waapiacid"]);
            requestBody.AppendFormat("&type={0}", System.Configuration.ConfigurationManager.AppSettings["waapitype"]);
            requestBody.AppendFormat("&shortener={0}", 0);
            // Sending the request
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // The protocol setting is process-wide, so it also applies to later outgoing requests
            // made by the application.
            string apiurl = System.Configuration.ConfigurationManager.AppSettings["waapiurl"];
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(apiurl);
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] bytes = encoding.GetBytes(requestBody.ToString());

            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = bytes.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                // Send the data.
                requestStream.Write(bytes, 0, bytes.Length);
            }

            // Reading the response
            HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse();
            // The response body is read to the end so that the connection can be released by the
            // Close calls that follow.
            StreamReader httpWebStreamReader = new StreamReader(httpWebResponse.GetResponseStream());
            string result = httpWebStreamReader.ReadToEnd();
            httpWebStreamReader.Close();
            httpWebResponse.Close();
            divotpmodal.Visible = true;

        }
        /// <summary>
        /// Confirms the code and then inserts. On a mismatch it only hides the panel and returns,
        /// with no redirect, so the form values and Session["otp"] stay and the user can resend or
        /// retry. On a match it inserts with spid "0" and exetype "insert", clears the image paths,
        /// sends a welcome message, then removes the code and returns to the list.
        /// </summary>
        protected void Button5_Click(object sender, EventArgs e)

        {
            // Trimming the typed code lets surrounding spaces through, so " 3002 " matches a
            // stored "3002".
            if(Convert.ToString(Session["otp"]) != txtotp.Text.Trim())
            {
                divotpmodal.Visible = false;
                return;
            }
            else
            {
                dbconn();
                SqlCommand com;
                com = new SqlCommand("prcserviceprovider", con);
                com.CommandType = CommandType.StoredProcedure;
                // A new record has no id yet; the procedure tells insert from update and delete by
                // exetype.
                com.Parameters.AddWithValue("@spid ", "0");
                com.Parameters.AddWithValue("@catoid ", Convert.ToString(drpbusinesscato.SelectedValue).Trim());
                com.Parameters.AddWithValue("@catoname ", Convert.ToString(drpbusinesscato.SelectedItem.Text).Trim());
                com.Parameters.AddWithValue("@spname ", Convert.ToString(txtproviderna.Text).Trim());
                com.Parameters.AddWithValue("@spmob ", Convert.ToString(txtmob.Text).Trim());
                com.Parameters.AddWithValue("@spmail ", Convert.ToString(txtmail.Text).Trim());
                com.Parameters.AddWithValue("@spstatus ", Convert.ToString(drpuserstatus.SelectedItem).Trim());
                com.Parameters.AddWithValue("@fssaino ", Convert.ToString(txtfssaino.Text).Trim());
                com.Parameters.AddWithValue("@sphoto ", Convert.ToString(Session["sppic"]).Trim());
                com.Parameters.AddWithValue("@tradeno ", Convert.ToString(txttradeno.Text).Trim());
                com.Parameters.AddWithValue("@tradepic ", Convert.ToString(Session["sptl"]).Trim());
                com.Parameters.AddWithValue("@aadharno ", Convert.ToString(txtaadhar.Text).Trim());
                com.Parameters.AddWithValue("@aadharpic ", Convert.ToString(Session["aadhar"]).Trim());
                com.Parameters.AddWithValue("@panno ", Convert.ToString(txtpan.Text).Trim());
                com.Parameters.AddWithValue("@panpic ", Convert.ToString(Session["sppan"]).Trim());
                com.Parameters.AddWithValue("@dlno ", Convert.ToString(txtdl.Text).Trim());
                com.Parameters.AddWithValue("@dlpic ", Convert.ToString(Session["spdl"]).Trim());
                com.Parameters.AddWithValue("@spaddress ", Convert.ToString(txtadd.Text).Trim());
                com.Parameters.AddWithValue("@sppin ", Convert.ToString(drppincode.SelectedItem.Text).Trim());
                com.Parameters.AddWithValue("@spaccno ", Convert.ToString(txtaccno.Text).Trim());
                com.Parameters.AddWithValue("@spaccname ", Convert.ToString(txtaccna.Text).Trim());
                com.Parameters.AddWithValue("@spaccifsc ", Convert.ToString(txtifsc.Text).Trim());
                com.Parameters.AddWithValue("@passcode ", Convert.ToString(txtpasscode.Text).Trim());
                com.Parameters.AddWithValue("@commisiontype ", Convert.ToString(drpcomtype.SelectedValue).Trim());
                com.Parameters.AddWithValue("@commision ", Convert.ToDecimal(txtcommission.Text));

                com.Parameters.AddWithValue("@exetype ", "insert");
                com.ExecuteNonQuery();

                con.Close();
                Session.Remove("sppic");
                Session.Remove("sptl");
                Session.Remove("aadhar");
                Session.Remove("spdl");
                Session.Remove("sppan");


                // The welcome message adds "+91" to the typed mobile. If this call throws, the
                // code removal and the redirect below do not run.
                sms.sendwamsg("+91" + txtmob.Text.Trim(), " Congrats !! " + txtproviderna.Text.Trim() + " , You are added as Service Provider of " + Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["appname"]));
            }
            // Removing the code after a successful insert stops the same code being accepted for
            // another submission.
            Session.Remove("otp");
            divotpmodal.Visible = false;
            Response.Redirect("serviceprovider.aspx");

        }
        /// <summary>
        /// Hides the OTP panel; called on the first load.
        /// </summary>
        private void modalclose()
        {
            divotpmodal.Visible = false;
        }
    }
}
