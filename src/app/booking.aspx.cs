/*
 * Booking form for the user panel. It fills contact fields from the user's records and offers a
 * package list whose source depends on an offer end time and the user's booking count. It loads
 * services for the chosen package, and on submit sends a one-time code through an HTTP API before
 * redirecting to serviceotp.aspx with the choices. userdtls must run before package because it
 * sets the userid field that the booking count and subscription list query with.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Net;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Cosmetics.app
{
    public partial class booking : System.Web.UI.Page
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];
        DateTime currdate;
        DateTime enddate;
        short bookingcount;
        string userid;
        public string otpstring;
        /// <summary>
        /// userdtls runs on every request, postbacks included, so userid is set for package and the
        /// event handlers. The list itself is built only on the first request, so a selection
        /// survives postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Cosmetics.admin.sms.userpanelcookies();
            // Sets the date input's min attribute to today so earlier dates fall outside its
            // allowed range.
            txtdate.Attributes["min"] = DateTime.Now.ToString("yyyy-MM-dd");
            userdtls();
            if (!IsPostBack)
            {
                txtdate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                package();
            }
        }
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        /// <summary>
        /// Binds active packages linked to the cookie's pincode in pintopackage; the using block
        /// disposes con afterwards.
        /// </summary>
        public void loadallpackage()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            using (con)
            {
                using (SqlCommand cmd = new SqlCommand("SELECT * FROM packages WHERE packagestatus='Active' " +
                    "and EXISTS (select * from pintopackage where pintopackage.packageid = packages.packageid" +
                    " and pincode=@pin) "))
                {
                    cmd.Parameters.AddWithValue("@pin", Convert.ToString(userinforeq.Values["pin"].Trim()));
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
            // Inserted after DataBind, which replaces the items, so the prompt with value 0 stays
            // first.
            drppackage.Items.Insert(0, new ListItem("Select Package", "0"));

        }
        public void loadsubspackage()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            using (con)
            {
                // Lists each package the user has an active subscription for once, via distinct.
                using (SqlCommand cmd = new SqlCommand("select distinct packageid,packagename from subscription where userid=@userid and substatus='Active'"))
                {
                    cmd.Parameters.AddWithValue("@userid", Convert.ToString(userid) ?? "");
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
        public void loadservice()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            using (con)
            {
                using (SqlCommand cmd = new SqlCommand("select * from packagetoservice where packageid=@packageid"))
                {
                    // Uses the package just selected; choosing the prompt sends 0, which leaves
                    // only the service prompt unless a package has that id.
                    cmd.Parameters.AddWithValue("@packageid", Convert.ToString(drppackage.SelectedValue.Trim()));
                    cmd.CommandType = CommandType.Text;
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
        void package()
        {
            // Formatting and reparsing keeps only the time of day on today's date, so the check
            // compares clock times when offerend holds a time alone.
            currdate = Convert.ToDateTime(DateTime.Now.ToString("HH:mm:ss"));
            enddate = Convert.ToDateTime(ConfigurationManager.AppSettings["offerend"]);
            // At or after the end time, only subscribed packages are offered.
            if (currdate >= enddate)
            {
                loadsubspackage();
            }
            else
            {
                dbconn();
                com = new SqlCommand("select ISNULL(COUNT(sl),0) as countservice from bookedpackage where userid=@userid", con);
                com.Parameters.AddWithValue("@userid", Convert.ToString(userid) ?? "");
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    bookingcount = Convert.ToInt16(dr["countservice"]);
                }
                dr.Close();
                con.Close();
                // Before the end time, a user with five or more bookings of any status sees only
                // subscribed packages; for example, 3 bookings give all active packages for the
                // pincode.
                if (bookingcount >= 5)
                {
                    loadsubspackage();
                }
                else
                {
                    loadallpackage();
                }
            }
        }
        void userdtls()
        {
            dbconn();
            com = new SqlCommand("select userid,mail from userdtls where mob=@mob and usertype='User' ", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();
            // Each loop keeps the last row's values, so with several rows the last one fills the
            // fields.
            while (dr.Read())
            {
                userid = Convert.ToString(dr["userid"]);
                txtmail.Text = Convert.ToString(dr["mail"]);
            }
            dr.Close();

            com = new SqlCommand("select uadd,pincode from useraddress where mob=@mob", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                txtadd.Text = Convert.ToString(dr["uadd"]);
                txtpin.Text = Convert.ToString(dr["pincode"]);
            }
            dr.Close();
            con.Close();
            // The mobile field comes from the cookie, not the database.
            txtmob.Text = Convert.ToString(userinforeq.Values["mob"].Trim());
        }
        public void executewaapi()
        {
            using (RNGCryptoServiceProvider r = new RNGCryptoServiceProvider())
            {
                byte[] rnd = new byte[4];
                r.GetBytes(rnd);
                // Four random bytes give an unsigned value whose remainder by 8999 is 0 to 8998,
                // so the code runs from 1000 to 9998; for example, 20000 % 8999 = 2002 gives 3002.
                otpstring = Convert.ToString(1000 + (int)(BitConverter.ToUInt32(rnd, 0) % 8999));
            }
            // Stored in Session under otp, where it outlives this request's redirect.
            Session["otp"] = otpstring;
            string apikey = ConfigurationManager.AppSettings["waapikey"];
            string mob = "91" + Convert.ToString(userinforeq.Values["mob"].Trim()).Trim();
            // Names the app, the chosen package, the date and the code, and is URL-encoded because
            // it travels in a form-encoded body.
            string message = HttpUtility.UrlEncode("Hi this OTP from " + ConfigurationManager.AppSettings["appname"] + " for book your service : " + drppackage.SelectedItem.Text.Trim() + " , for : " + txtdate.Text.Trim() + " this otp is needed : " + otpstring);
            StringBuilder postdata = new StringBuilder();
            postdata.AppendFormat("secret={0}", apikey);
            postdata.AppendFormat("&recipient={0}", mob);
            postdata.AppendFormat("&message={0}", message);
            postdata.AppendFormat("&account={0}", ConfigurationManager.AppSettings["waapiacid"]);
            postdata.AppendFormat("&type={0}", ConfigurationManager.AppSettings["waapitype"]);
            postdata.AppendFormat("&shortener={0}", 0);
            // This setting is process-wide, so it applies to later connections across the
            // application, not just this request.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            string url = ConfigurationManager.AppSettings["waapiurl"];
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] post_data = encoding.GetBytes(postdata.ToString());
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength counts the UTF-8 bytes rather than characters, so it matches what is
            // written below.
            request.ContentLength = post_data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(post_data, 0, post_data.Length);
            }
            // GetResponse throws a WebException on an error status, which stops Button1_Click
            // before its redirect.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader reader = new StreamReader(response.GetResponseStream());
            string result = reader.ReadToEnd();
            reader.Close();
            response.Close();
        }

        /// <summary>
        /// The code is sent before the redirect, Response.Redirect ends this response, and every
        /// chosen value is URL-encoded into the query string.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            executewaapi();

            Response.Redirect("serviceotp.aspx?packagename=" + Server.UrlEncode(drppackage.SelectedItem.Text.Trim()) + "&packageid=" + Server.UrlEncode(drppackage.SelectedValue.Trim()) + "&bookfor=" + Server.UrlEncode(txtdate.Text.Trim()) + "&serviceid=" + Server.UrlEncode(drpservice.SelectedValue.Trim()) + "&servicename=" + Server.UrlEncode(drpservice.SelectedItem.Text.Trim()));
        }
        /// <summary>
        /// Each package change reloads the service list for the new selection.
        /// </summary>
        protected void drppackage_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadservice();
        }

    }}
