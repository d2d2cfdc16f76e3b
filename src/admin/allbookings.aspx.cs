/*
 * Code-behind for an admin page that lists booked packages and adds, edits or deletes bookings
 * through the prcbookedpackage stored procedure, selecting the operation with @exetype. The page
 * toggles between a list panel and a form panel: query strings exe=edit, exe=delete and exe=close
 * pick the mode on the first request, and the add button shows the form on a postback. The form's
 * dropdowns depend on each other, user then package then service. Choosing a user picks the
 * package source: all active packages, or only the user's active subscriptions, depending on a
 * configured offer end time and how many bookings the user already has. Most database work goes
 * through the shared con field opened by dbconn, so each caller must finish with one connection
 * before starting the next.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Cosmetics.admin
{
    public partial class allbookings : System.Web.UI.Page
    {
        /// <summary>
        /// Fields shared between dbconn and the methods that read booking rows. Each use replaces
        /// com and dr with new objects.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        /// <summary>
        /// Set only in drpuser_SelectedIndexChanged to decide which package list the user sees.
        /// </summary>
        DateTime currdate; DateTime enddate;
        short bookingcount;
        /// <summary>
        /// Filled by getbookdtls: bookings for the selected user, package and current month, and
        /// the number of services in the package.
        /// </summary>
        public short countbookings; public short countservice;

        protected void Page_Load(object sender, EventArgs e)
        {

            sms.chkcookies();
            // Set on every request so the browser date picker always refuses days before today,
            // even after a postback.
            txtdate.Attributes["min"] = DateTime.Now.ToString("yyyy-MM-dd");
            // Refreshed on every request with the month number (1 to 12), which getbookdtls
            // compares against bookmonth.
            hfcurrmonth.Value = DateTime.Now.Month.ToString();
            if (!IsPostBack)
            {
                // Defaults the booking date to today. showdata runs after this and replaces it
                // with the stored date in edit or delete mode.
                txtdate.Text = DateTime.Now.ToString("yyyy-MM-dd");

                loadpackages();
                // modalclose runs before showdata, so exe=close shows the list, and exe=edit or
                // exe=delete then switch to the form.
                modalclose(); loadusername();
                showdata();
            }
           
        }
        /// <summary>
        /// Opens a new connection into the shared con field. Callers close it themselves; a second
        /// call before closing replaces the field and the previous connection is no longer
        /// referenced.
        /// </summary>
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        /// <summary>
        /// Sets the new page window without binding, then reloads all bookings so the ListView
        /// renders that page.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {

            ((DataPager)lvacpackages.FindControl("DataPager1")).SetPageProperties(e.StartRowIndex,
            e.MaximumRows, false);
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
                    // Newest bookings first, by descending sl.
                    cmd.CommandText = "SELECT * from bookedpackage order by sl desc ";
                    cmd.Connection = con;

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable lv = new DataTable();
                        sda.Fill(lv);
                        lvacpackages.DataSource = lv;
                        lvacpackages.DataBind();
                    }
                }
                con.Close();
            }
            catch (Exception ex)
            {
                // On failure the list is left unbound and the connection is closed.
                con.Close();

            }

        }
        /// <summary>
        /// Only swaps panel visibility. The dropdowns keep whatever was bound on the first request.
        /// </summary>
        protected void btaddpackage(object sender, EventArgs e)
        {
            divlistview.Visible = false;
            divmodal.Visible = true;
        }
        private void modalclose()
        {
            if (Request.QueryString["exe"] == "close")
            {
                divmodal.Visible = false;
                divlistview.Visible = true;
            }
        }
        /// <summary>
        /// Inserts a booking from the form. bookid and prevuserid are sent as "0" because a new row
        /// has no earlier identity.
        /// </summary>
        protected void btsave(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand sql = new SqlCommand();
            sql = new SqlCommand("prcbookedpackage", con);
            sql.CommandType = CommandType.StoredProcedure;

            sql.Parameters.AddWithValue("@bookid ", "0");
            sql.Parameters.AddWithValue("@prevuserid ", "0");
            // The display text and the value of each dropdown are stored together, so names are
            // saved alongside their ids.
            sql.Parameters.AddWithValue("@packagename ", Convert.ToString(drppackage.SelectedItem.Text).Trim());
            sql.Parameters.AddWithValue("@packageid ", Convert.ToString(drppackage.SelectedValue).Trim());
            sql.Parameters.AddWithValue("@servicename ", Convert.ToString(drpservice.SelectedItem.Text).Trim());
            sql.Parameters.AddWithValue("@serviceid ", Convert.ToString(drpservice.SelectedValue).Trim());
            sql.Parameters.AddWithValue("@username ", Convert.ToString(drpuser.SelectedItem.Text).Trim());
            sql.Parameters.AddWithValue("@userid ", Convert.ToString(drpuser.SelectedValue).Trim());
            sql.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            sql.Parameters.AddWithValue("@email ", Convert.ToString(txtmail.Text).Trim());
            // The date goes in as the text from the yyyy-MM-dd field, not as a DateTime.
            sql.Parameters.AddWithValue("@bookfor ", Convert.ToString(txtdate.Text).Trim());
            sql.Parameters.AddWithValue("@useradd ", Convert.ToString(txtadd.Text).Trim());
            sql.Parameters.AddWithValue("@pincode ", Convert.ToString(txtpin.Text).Trim());
            sql.Parameters.AddWithValue("@exetype ", "insert");
            sql.ExecuteNonQuery();
            con.Close();

            // The message goes to the entered mobile number with +91 put in front, and lists the
            // user, package, service and date taken from the form.
            sms.sendwamsg("+91"+txtmob.Text.Trim(), " Congrats !! "+ drpuser.SelectedItem.Text.Trim()+ " , Your Booking for package : " + drppackage.SelectedItem.Text.Trim() +" and Service : " + drpservice.SelectedItem.Text.Trim() + ", for Date : " + txtdate.Text.Trim() + " successfully done.");
                // Reloading the bare page clears the form and shows the list with the new booking.
                Response.Redirect("allbookings.aspx");
        }
        /// <summary>
        /// Handles exe=edit and exe=delete. Both show the form filled from the bookedpackage row
        /// matching bookid and userid in the query string. Edit reveals Button3 and delete reveals
        /// Button4, while Button2 is hidden in both modes.
        /// </summary>
        private void showdata()
        {

            if (Request.QueryString["exe"] == "edit")
            {
                divlistview.Visible = false;
                divmodal.Visible = true;
                Button2.Visible = false; Button3.Visible = true;
                // loadsubspackage runs after loadallpackage and rebinds drppackage, so the package
                // list ends up as the subscriptions of the user currently selected, which after
                // binding is the "0" placeholder.
                loadusername(); loadallpackage(); loadsubspackage();
                loadservice();
                dbconn();
                com = new SqlCommand("select * from bookedpackage where bookid=@bookid and userid=@userid", con);
                // A missing query value is passed as null, because Convert.ToString returns null
                // for a null string, so the ?? "" fallback supplies the empty string instead.
                com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    // The stored values are written onto whichever item is currently selected,
                    // here the inserted first entry, instead of selecting a matching entry in the
                    // list. The posted value for each dropdown is therefore the booking's own id.
                    drpuser.SelectedItem.Text = Convert.ToString(dr["username"]).Trim();
                    drpuser.SelectedItem.Value = Convert.ToString(dr["userid"]).Trim();
                    drppackage.SelectedItem.Text = Convert.ToString(dr["packagename"]).Trim();
                    drppackage.SelectedItem.Value = Convert.ToString(dr["packageid"]).Trim();
                    drpservice.SelectedItem.Text = Convert.ToString(dr["servicename"]).Trim();
                    drpservice.SelectedItem.Value = Convert.ToString(dr["serviceid"]).Trim();
                    txtmob.Text = Convert.ToString(dr["mob"]).Trim();
                    txtmail.Text = Convert.ToString(dr["email"]).Trim();
                    // Reformatted to yyyy-MM-dd so the date input can show it.
                    txtdate.Text = Convert.ToDateTime(dr["bookfor"]).ToString("yyyy-MM-dd");
                    txtpin.Text = Convert.ToString(dr["pincode"]).Trim();
                    txtadd.Text = Convert.ToString(dr["useradd"]).Trim();
                }
                dr.Close();
                con.Close();
            }
            // Same loading as edit mode. Only the visible action button differs.
            if (Request.QueryString["exe"] == "delete")
            {
                divlistview.Visible = false;
                divmodal.Visible = true;
                Button2.Visible = false; Button4.Visible = true;
                loadusername(); loadallpackage(); loadsubspackage();
                loadservice();
                dbconn();
                com = new SqlCommand("select * from bookedpackage where bookid=@bookid and userid=@userid", con);
                com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
                com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    drpuser.SelectedItem.Text = Convert.ToString(dr["username"]).Trim();
                    drpuser.SelectedItem.Value = Convert.ToString(dr["userid"]).Trim();
                    drppackage.SelectedItem.Text = Convert.ToString(dr["packagename"]).Trim();
                    drppackage.SelectedItem.Value = Convert.ToString(dr["packageid"]).Trim();
                    drpservice.SelectedItem.Text = Convert.ToString(dr["servicename"]).Trim();
                    drpservice.SelectedItem.Value = Convert.ToString(dr["serviceid"]).Trim();
                    txtmob.Text = Convert.ToString(dr["mob"]).Trim();
                    txtmail.Text = Convert.ToString(dr["email"]).Trim();
                    txtdate.Text = Convert.ToDateTime(dr["bookfor"]).ToString("yyyy-MM-dd");
                    txtpin.Text = Convert.ToString(dr["pincode"]).Trim();
                    txtadd.Text = Convert.ToString(dr["useradd"]).Trim();
                }
                dr.Close();
                con.Close();
            }


        }
        protected void btupdate(object sender, EventArgs e)
        {

            dbconn();
            SqlCommand sql = new SqlCommand();
            sql = new SqlCommand("prcbookedpackage", con);
            sql.CommandType = CommandType.StoredProcedure;

            sql.Parameters.AddWithValue("@bookid ", Convert.ToString(Request.QueryString["bookid"]));
            sql.Parameters.AddWithValue("@prevuserid ", Convert.ToString(Request.QueryString["userid"]));
            sql.Parameters.AddWithValue("@packagename ", Convert.ToString(drppackage.SelectedItem.Text).Trim());
            sql.Parameters.AddWithValue("@packageid ", Convert.ToString(drppackage.SelectedValue).Trim());
            sql.Parameters.AddWithValue("@servicename ", Convert.ToString(drpservice.SelectedItem.Text).Trim());
            sql.Parameters.AddWithValue("@serviceid ", Convert.ToString(drpservice.SelectedValue).Trim());
            sql.Parameters.AddWithValue("@username ", Convert.ToString(drpuser.SelectedItem.Text).Trim());
            sql.Parameters.AddWithValue("@userid ", Convert.ToString(drpuser.SelectedValue).Trim());
            sql.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            sql.Parameters.AddWithValue("@email ", Convert.ToString(txtmail.Text).Trim());
            sql.Parameters.AddWithValue("@bookfor ", Convert.ToString(txtdate.Text).Trim());
            sql.Parameters.AddWithValue("@useradd ", Convert.ToString(txtadd.Text).Trim());
            sql.Parameters.AddWithValue("@pincode ", Convert.ToString(txtpin.Text).Trim());
            sql.Parameters.AddWithValue("@exetype ", "update");
            sql.ExecuteNonQuery();
            con.Close();
            Response.Redirect("allbookings.aspx");
        }

        protected void btdelete(object sender, EventArgs e)
        {
            dbconn();
            SqlCommand sql = new SqlCommand();
            sql = new SqlCommand("prcbookedpackage", con);
            sql.CommandType = CommandType.StoredProcedure;

            sql.Parameters.AddWithValue("@bookid ", Convert.ToString(Request.QueryString["bookid"]));
            sql.Parameters.AddWithValue("@prevuserid ", Convert.ToString(Request.QueryString["userid"]));
            sql.Parameters.AddWithValue("@packagename ", Convert.ToString(drppackage.SelectedItem.Text).Trim());
            sql.Parameters.AddWithValue("@packageid ", Convert.ToString(drppackage.SelectedValue).Trim());
            sql.Parameters.AddWithValue("@servicename ", Convert.ToString(drpservice.SelectedItem.Text).Trim());
            sql.Parameters.AddWithValue("@serviceid ", Convert.ToString(drpservice.SelectedValue).Trim());
            sql.Parameters.AddWithValue("@username ", Convert.ToString(drpuser.SelectedItem.Text).Trim());
            sql.Parameters.AddWithValue("@userid ", Convert.ToString(drpuser.SelectedValue).Trim());
            sql.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            sql.Parameters.AddWithValue("@email ", Convert.ToString(txtmail.Text).Trim());
            sql.Parameters.AddWithValue("@bookfor ", Convert.ToString(txtdate.Text).Trim());
            sql.Parameters.AddWithValue("@useradd ", Convert.ToString(txtadd.Text).Trim());
            sql.Parameters.AddWithValue("@pincode ", Convert.ToString(txtpin.Text).Trim());
            sql.Parameters.AddWithValue("@exetype ", "delete");
            sql.ExecuteNonQuery();
            con.Close();
            Response.Redirect("allbookings.aspx");
        }
        /// <summary>
        /// Binds active users, showing fname and storing userid. It does nothing on a postback.
        /// </summary>
        public void loadusername()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!IsPostBack)
            {
                using (con)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM  userdtls where userstatus='Active' "))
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
                // A placeholder with value "0" is put at the top, and it becomes the selected item
                // after binding.
                drpuser.Items.Insert(0, new ListItem("Select User Name", "0"));

            }
        }

        /// <summary>
        /// Binds every active package and adds a "0" placeholder at the top.
        /// </summary>
        public void loadallpackage()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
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
            drppackage.Items.Insert(0, new ListItem("Select Package", "0"));

        }
        /// <summary>
        /// Binds the distinct packages from the selected user's active subscriptions. With the "0"
        /// placeholder selected, the query looks up userid "0".
        /// </summary>
        public void loadsubspackage()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            using (con)
            {
                using (SqlCommand cmd = new SqlCommand("select distinct packageid,packagename from subscription where userid=@userid and substatus='Active'"))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddWithValue("@userid", Convert.ToString(drpuser.SelectedValue.Trim()));
                    cmd.Connection = con;
                    con.Open();
                    drppackage.DataSource = cmd.ExecuteReader();
                    drppackage.DataTextField = "packagename";
                    drppackage.DataValueField = "packageid";
                    drppackage.DataBind();
                    con.Close();
                }
            }
            drppackage.Items.Insert(0, new ListItem("Select Package", "0"));

        }

        /// <summary>
        /// Binds the services linked to the selected package. With no package chosen, it queries
        /// packageid "0".
        /// </summary>
        public void loadservice()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            using (con)
            {
                using (SqlCommand cmd = new SqlCommand("select serviceid,servicename from packagetoservice where packageid=@packageid"))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddWithValue("@packageid", Convert.ToString(drppackage.SelectedValue.Trim()));
                    cmd.Connection = con;
                    con.Open();
                    drpservice.DataSource = cmd.ExecuteReader();
                    drpservice.DataTextField = "servicename";
                    drpservice.DataValueField = "serviceid";
                    drpservice.DataBind();
                    con.Close();
                }
            }
            drpservice.Items.Insert(0, new ListItem("Select Service", "0"));
        }

        /// <summary>
        /// Picks the package source for the chosen user, then fills the address fields from
        /// useraddress.
        /// </summary>
        protected void drpuser_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Parsing a time-only string gives today's date at the current time, so currdate is
            // simply now without fractional seconds.
            currdate = Convert.ToDateTime (DateTime.Now.ToString("HH:mm:ss"));
            // When offerend holds only a time, it is also read as that time today. When the
            // current time is on or after it, only subscription packages are offered.
            enddate= Convert.ToDateTime(ConfigurationManager.AppSettings["offerend"]);
            if (currdate >= enddate)
            {
                loadsubspackage();
            }
            else
            {
                dbconn();
                com = new SqlCommand("select ISNULL(COUNT(sl),0) as countservice from bookedpackage where userid=@userid", con);
                com.Parameters.AddWithValue("@userid", Convert.ToString(drpuser.SelectedValue.Trim()));
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    // COUNT always returns one row, so bookingcount is set exactly once.
                    // Convert.ToInt16 throws when the count exceeds 32767.
                    bookingcount = Convert.ToInt16(dr["countservice"]);
                }
                dr.Close();
                con.Close();

                // For example, a user with 3 bookings before the end time gets every active
                // package, and a user with 5 or more gets only their subscriptions.
                if (bookingcount >= 5)
                {
                    loadsubspackage();
                }
                else
                {
                    loadallpackage();
                }
            }


            dbconn();
            com = new SqlCommand("select uadd,pincode from useraddress where userid=@userid", con);
            com.Parameters.AddWithValue("@userid", Convert.ToString(drpuser.SelectedValue.Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                // If the user has several address rows, the last row read wins. If there are none,
                // the fields keep their previous text.
                txtadd.Text= Convert.ToString(dr["uadd"]);
                txtpin.Text = Convert.ToString(dr["pincode"]);
            }
            dr.Close();
            con.Close();
        }

       
           
        /// <summary>
        /// Changing the package rebinds the service list and resets it to the "Select Service"
        /// placeholder.
        /// </summary>
        protected void drppackage_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadservice();
        }
        /// <summary>
        /// Two counts run one after the other on a single connection. The first reader is closed
        /// before the second command runs, since a connection can have only one open reader.
        /// </summary>
        private void getbookdtls()
        {
            dbconn();
            com = new SqlCommand("select isnull(count(sl),0) as countbookings from bookedpackage where userid=@userid and packageid=@packageid and bookmonth=@bookmonth ", con);
            com.Parameters.AddWithValue("@userid", Convert.ToString(drpuser.SelectedValue));
            com.Parameters.AddWithValue("@packageid", Convert.ToString(drppackage.SelectedValue));
            // Matches bookmonth against the month number refreshed in Page_Load, e.g. "7" for
            // July.
            com.Parameters.AddWithValue("@bookmonth", hfcurrmonth.Value ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                countbookings = Convert.ToInt16(dr["countbookings"]);

            }
            dr.Close();

            com = new SqlCommand("select isnull(count(sl),0) as countservice from packagetoservice where packageid=@packageid", con);
            com.Parameters.AddWithValue("@packageid", Convert.ToString(drppackage.SelectedValue));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                countservice = Convert.ToInt16(dr["countservice"]);
            }
            dr.Close();
            con.Close();
        }
    }
}
