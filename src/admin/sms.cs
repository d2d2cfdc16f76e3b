/*
 * Holds shared helpers for the admin and panel pages: cookie checks that redirect visitors who
 * lack the expected cookie, and a sender that posts a message to a configured HTTP endpoint. The
 * static methods work through HttpContext.Current, so they only work while a request is being
 * handled. Admin pages call chkcookies at the top of Page_Load, before any data is loaded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Text;
using System.IO;
using System.Net;
using System.Configuration;


namespace Cosmetics.admin
{
    public class sms : System.Web.UI.Page
    {
        /// <summary>
        /// These fields are set when the page object is built, and admininforeq reads the request
        /// cookie through HttpContext.Current at that moment.
        /// </summary>
        HttpCookie admininfo = new HttpCookie("admininfo");
        HttpCookie admininforeq = HttpContext.Current.Request.Cookies["admininfo"];
        protected void Page_Load(object sender, EventArgs e)
        {
            chkcookies();
        }


        /// <summary>
        /// Builds a form-encoded body from app settings (waapikey, waapiacid, waapitype) plus the
        /// URL-encoded number and message, and POSTs it to the waapiurl setting.
        /// </summary>
        public static string sendwamsg(string mob, string msg)
        {

            string apikey = ConfigurationManager.AppSettings["waapikey"];

            StringBuilder postData = new StringBuilder();

            postData.AppendFormat("secret={0}", apikey);
            postData.AppendFormat("&recipient={0}", HttpUtility.UrlEncode(mob));
            postData.AppendFormat("&message={0}", HttpUtility.UrlEncode(msg));
            postData.AppendFormat("&account={0}", (ConfigurationManager.AppSettings["waapiacid"]));
            postData.AppendFormat("&type={0}", (ConfigurationManager.AppSettings["waapitype"]));
            postData.AppendFormat("&shortener={0}", 0);

            // ServicePointManager is process-wide, so this sets TLS 1.2 for every later outgoing
            // request in the application, not only this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;



            string URI = (ConfigurationManager.AppSettings["waapiurl"]);
            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(URI);

            UTF8Encoding encoding = new UTF8Encoding();
            byte[] bodyBuf = encoding.GetBytes(postData.ToString());

            myReq.Method = "POST";
            myReq.ContentType = "application/x-www-form-urlencoded";
            // The length is the UTF-8 byte count, so multi-byte characters in the encoded body are
            // counted correctly.
            myReq.ContentLength = bodyBuf.Length;

            using (Stream os = myReq.GetRequestStream())
            {
                os.Write(bodyBuf, 0, bodyBuf.Length);
            }

            HttpWebResponse res = (HttpWebResponse)myReq.GetResponse();
            StreamReader sr = new StreamReader(res.GetResponseStream());
            string data = sr.ReadToEnd();
            sr.Close();
            res.Close();


            // Returns "a" whatever the response body held; a failed request surfaces as an
            // exception from GetResponse instead.
            return "a";
        }



        //chk for cookies
        public static string chkcookies()
        {
            string a = "0";
            // Checks only that an admininfo cookie exists, not what it holds. The return value is
            // "0" in every case.
            HttpCookie admininfo = HttpContext.Current.Request.Cookies["admininfo"];

            if (admininfo == null)
            {
                // The relative URL resolves against the current page's folder. Response.Redirect
                // ends the response, so the caller's following code does not run.
                HttpContext.Current.Response.Redirect("login.aspx");
            }

            return a;

        }


        public static string userpanelcookies()
        {
            string a = "0";
            HttpCookie userinfo = HttpContext.Current.Request.Cookies["userinfo"];



            if (userinfo == null)
            {
                HttpContext.Current.Response.Redirect("startup.aspx");
            }



            return a;

        }

        public static string sppanelcookies()
        {
            string a = "0";
            HttpCookie spinfo = HttpContext.Current.Request.Cookies["spinfo"];


            // A missing session value becomes "" through Convert.ToString. If the cookie has no
            // "mob" value, Values gives null, and "" != null redirects too. Example: session
            // "9000" and cookie mob "9000" pass; session expired gives "" against "9000", which
            // redirects.
            if (spinfo == null || Convert.ToString(HttpContext.Current.Session["spmob"]) != spinfo.Values["mob"])
            {
                HttpContext.Current.Response.Redirect("login.aspx");
            }

            return a;

        }



    }
}
