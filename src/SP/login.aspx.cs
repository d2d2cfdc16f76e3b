/*
 * First step of provider sign-in. On first load, the page expires the spinfo cookie. Button1
 * checks for an Active serviceprovider row with the typed mobile. If one exists, it stores the
 * mobile in spinfo for 365 days and continues to otp.aspx; otherwise it goes to error.aspx.
 * executewaapi makes a random four-digit code, keeps it in Session["otp"], and posts a message
 * containing it to a messaging endpoint configured in app settings. It then redirects to otp.aspx.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using Cosmetics.admin;

namespace Cosmetics.SP
{
    public partial class login : System.Web.UI.Page
    {
        HttpCookie spinfo = new HttpCookie("spinfo");
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        /// <summary>
        /// Starts at 0 and stays 0 if the reader yields nothing, which leads to the error page.
        /// </summary>
        int count;
        public string otpstring;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Clearing the cookie on first load means that opening the login page ends any
                // stored provider identity.
                clrcook();
            }
        }



        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            dbconn();

            // COUNT always returns one row. The result is above zero only when an Active provider
            // has exactly this trimmed mobile number.
            com = new SqlCommand("select isnull(count(sl),0) as count from serviceprovider where spmob=@mob and spstatus ='Active'", con);
            com.Parameters.AddWithValue("@mob", txtmob.Text.Trim());
            dr = com.ExecuteReader();

            while (dr.Read())
            {
                count = Convert.ToInt32(dr["count"]);
            }
            dr.Close();
            con.Close();

            if (count > 0)
            {
                spinfo["mob"] = txtmob.Text.Trim();
                // otp.aspx sends the user back to login when this cookie is absent, so it must be
                // set before the redirect.
                spinfo.Expires = DateTime.Now.AddDays(365);
                Response.Cookies.Add(spinfo);

                Response.Redirect("otp.aspx");
            }
            else
            {
                Response.Redirect("error.aspx");
            }
        }


        public void executewaapi()
        {
            byte[] rnd = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(rnd);
            }
            // Four random bytes read as an unsigned integer, taken modulo 8999, give 0 to 8998.
            // Adding 1000 gives 1000 to 9998, so the code always has four digits. For example,
            // 9000 % 8999 = 1 gives "1001".
            otpstring = Convert.ToString(1000 + (int)(BitConverter.ToUInt32(rnd, 0) % 8999));

            // otp.aspx, as written, compares the typed value with the passcode column rather than
            // this session entry.
            Session["otp"] = otpstring;

            //parameters passing

            string key = ConfigurationManager.AppSettings["waapikey"];
            string num = txtmob.Text.Trim();
            // Only the message text is URL-encoded. The other values go into the form body as they
            // are.
            string msg = HttpUtility.UrlEncode("Hi otp for login in " + ConfigurationManager.AppSettings["appname"] + " as Service Provider is," + otpstring);
            StringBuilder postData = new StringBuilder();
            postData.AppendFormat("secret={0}", key);
            postData.AppendFormat("&recipient={0}", num);
            postData.AppendFormat("&message={0}", msg);
            postData.AppendFormat("&account={0}", ConfigurationManager.AppSettings["waapiacid"]);
            postData.AppendFormat("&type={0}", ConfigurationManager.AppSettings["waapitype"]);
            postData.AppendFormat("&shortener={0}", 0);

            // This sets a process-wide ServicePointManager setting, so it also applies to other
            // outgoing requests made through it.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            string link = ConfigurationManager.AppSettings["waapiurl"];

            HttpWebRequest request =
            (HttpWebRequest)WebRequest.Create(link);
            UTF8Encoding utfencoding = new UTF8Encoding();
            byte[] convertdata = utfencoding.GetBytes(postData.ToString());
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength must equal the number of bytes written, so it comes from the UTF-8
            // byte array, not the string length.
            request.ContentLength = convertdata.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(convertdata, 0, convertdata.Length);
            }
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader responselinkreader = new StreamReader(response.GetResponseStream());
            string result = responselinkreader.ReadToEnd();
            responselinkreader.Close();
            response.Close();


            Response.Redirect("otp.aspx");
        }



        void clrcook()
        {
            // Sending a valueless spinfo cookie that expires one millisecond from now makes the
            // browser drop the stored one almost at once.
            spinfo.Expires = DateTime.Now.AddMilliseconds(1.0);
            Response.Cookies.Add(spinfo);
        }
    }
}
