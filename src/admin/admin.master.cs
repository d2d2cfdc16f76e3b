/*
 * Master page for the admin area. On every load it shows one-time success and error messages
 * passed in Session["smsg"] and Session["emsg"]. Each message is removed from session as soon as
 * it is displayed, so it appears on exactly one render.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace Cosmetics.admin
{
    public partial class admin : System.Web.UI.MasterPage
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;

        HttpCookie admininfo = new HttpCookie("admininfo");
        /// <summary>
        /// Read from the current request when the master page object is constructed; null if the
        /// request has no admininfo cookie.
        /// </summary>
        HttpCookie admininforeq = HttpContext.Current.Request.Cookies["admininfo"];


        protected void Page_Load(object sender, EventArgs e)
        {
            // Convert.ToString turns a missing session entry into "", so both a missing and an
            // empty message hide the panel.
            if (Convert.ToString(Session["smsg"]) == "")
            {
                divsmsg.Visible = false;
            }
            else
            {
                divsmsg.Visible = true;
                lblsmsg.Text = Convert.ToString(Session["smsg"]);
                // Removing the message after copying it to the label keeps it from showing again
                // on the next page.
                Session.Remove("smsg");
            }

            if (Convert.ToString(Session["emsg"]) == "")
            {
                divemsg.Visible = false;
            }
            else
            {
                divemsg.Visible = true;
                lblemsg.Text = Convert.ToString(Session["emsg"]);
                Session.Remove("emsg");
            }
            getdata();
        }
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        /// <summary>
        /// Called on every load but has an empty body.
        /// </summary>
        private void getdata()
        {
        }
    }
}
