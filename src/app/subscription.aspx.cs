/*
 * Lets a visitor subscribe to a package for a chosen number of months. On first load the package
 * list is filled with active packages linked to the pin in the userinfo cookie, and changing the
 * package or the duration recomputes the amount payable. Button2_Click generates a four-digit
 * code, stores it in Session["otp"] and posts it in a message through the configured HTTP API. It
 * then redirects to subsotp.aspx with the package, duration, amount and remark in the query
 * string.
 */
using Cosmetics.admin;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace Cosmetics.app
{
    public partial class subscription : System.Web.UI.Page
    {
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;
        int amt;
        /// <summary>
        /// Holds the last generated code as text, the same value that is put in Session["otp"].
        /// </summary>
        public string otpstring;

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = System.Web.HttpContext.Current.Request.Cookies["userinfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
            if (!IsPostBack)
            {
                loadpackage();
            }
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        /// <summary>
        /// The using block disposes the connection after binding; DataBind consumes the reader
        /// before Close is called.
        /// </summary>
        public void loadpackage()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            if (!IsPostBack)
            {
                using (con)
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT * FROM packages WHERE packagestatus='Active' and EXISTS (select * from pintopackage where pintopackage.packageid = packages.packageid and pincode=@pin) "))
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

                // Inserted after DataBind because DataBind replaces the items, so this keeps the
                // placeholder with value "0" first.
                drppackage.Items.Insert(0, new ListItem { Text = "Select Package", Value = "0" });
            }
        }

        /// <summary>
        /// Both selection handlers compute the same amount, and only once a duration past index 0
        /// is chosen. The amount is the package amount times the duration value: 500 with duration
        /// value 3 gives 1500. With the placeholder package no row matches, amt stays 0, and the
        /// result is 0.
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
                    // Convert.ToInt32 rounds a fractional amount to the nearest whole number, with
                    // halves going to the even number.
                    amt = Convert.ToInt32(dr["amount"]);
                }
                dr.Close();
                con.Close();

                txtamount.Text = Convert.ToString(amt * Convert.ToInt32(drpduration.SelectedValue.Trim()));
            }
        }

        /// <summary>
        /// Mirrors drpduration_SelectedIndexChanged so the amount follows whichever list changes.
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

        public void executewaapi()
        {
            int otpvalue;
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                byte[] buf = new byte[4];
                rng.GetBytes(buf);
                // Four random bytes read as an unsigned integer, reduced mod 8999 and offset by
                // 1000, give a code from 1000 to 9998; for example, 9000 becomes 1 and then 1001.
                otpvalue = 1000 + (int)(BitConverter.ToUInt32(buf, 0) % 8999);
            }
            otpstring = Convert.ToString(otpvalue);
            Session["otp"] = otpstring;

            string waapikey = ConfigurationManager.AppSettings["waapikey"];
            string waapimobile = "91" + Convert.ToString(userinforeq.Values["mob"].Trim()).Trim();
            // Only the message is URL-encoded; the key, account and type settings go into the body
            // exactly as written in configuration.
            string waapimsg = HttpUtility.UrlEncode("Hi! FRIEND validate OTP, " + otpstring + " to subscribe : " + drppackage.SelectedItem.Text.Trim() + " , for : " + drpduration.SelectedValue.Trim() + " Months, amount payable : ₹" + txtamount.Text.Trim() + " You will receive information of collection person.");


            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("secret={0}", waapikey);
            sb.AppendFormat("&recipient={0}", waapimobile);
            sb.AppendFormat("&message={0}", waapimsg);
            sb.AppendFormat("&account={0}", ConfigurationManager.AppSettings["waapiacid"]);
            sb.AppendFormat("&type={0}", ConfigurationManager.AppSettings["waapitype"]);
            sb.AppendFormat("&shortener={0}", 0);

            // Sets TLS 1.2 for every outgoing request in the process, not just this one.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            string url = ConfigurationManager.AppSettings["waapiurl"];


            HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(url);
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] data = encoding.GetBytes(sb.ToString());

            httpWReq.Method = "POST";
            httpWReq.ContentType = "application/x-www-form-urlencoded";
            httpWReq.ContentLength = data.Length;
            using (Stream stream = httpWReq.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            // GetResponse throws WebException on an error status, in which case Button2_Click
            // never reaches its redirect.
            HttpWebResponse response = (HttpWebResponse)httpWReq.GetResponse();

            StreamReader sr = new StreamReader(response.GetResponseStream());
            string results = sr.ReadToEnd();
            sr.Close();
            response.Close();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            executewaapi();
            // The redirect carries the amount as shown in txtamount; type=subs is added here, but
            // subsotp does not pass it on.
            Response.Redirect("subsotp.aspx?packagename=" + Server.UrlEncode(drppackage.SelectedItem.Text.Trim()) + "&packageid=" + Server.UrlEncode(drppackage.SelectedValue.Trim()) + "&duration=" + Server.UrlEncode(drpduration.SelectedValue.Trim()) + "&amount=" + Server.UrlEncode(txtamount.Text.Trim()) + "&remark=" + Server.UrlEncode(Convert.ToString(txtremark.Text).Trim())  + "&type=subs");
        }
    }
}
