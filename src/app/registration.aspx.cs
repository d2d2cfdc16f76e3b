/*
 * Registers a new user. btlocation shows the map dialog, and Button3_Click passes the coordinates
 * posted in hflang and hflong to GetPostalCode, which turns them into an address and a postal
 * code. btsave then inserts the account with stored procedure prcuserdtls. After the insert it
 * drops the userpic session value, writes a one-year userinfo cookie holding mobile and pin, sends
 * a greeting through sms.sendwamsg and redirects to dashboard.aspx. Page_Load is empty, so unlike
 * the other pages here this one does not call sms.userpanelcookies.
 */
using Cosmetics.admin;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Configuration;
using System.Xml;

namespace Cosmetics.app
{
    public partial class registration : System.Web.UI.Page
    {
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = System.Web.HttpContext.Current.Request.Cookies["userinfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        /// <summary>
        /// Loads the configured geocodeurl as XML for the posted coordinates and reads only the
        /// first result. With no result it returns an empty string and leaves txtadd, txtpin and
        /// hfbal untouched. Otherwise it fills all three and returns the postal code, or an empty
        /// string when no component is typed postal_code.
        /// </summary>
        public string GetPostalCode()
        {
            string postalCode = "";
            string url = ConfigurationManager.AppSettings["geocodeurl"] + "?latlng=" + hflang.Value.Trim() + "," + hflong.Value.Trim() + "&sensor=true&key=YOUR_GOOGLE_MAPS_API_KEY";
            XmlDocument doc = new XmlDocument();
            doc.Load(url);
            XmlNodeList node = doc.SelectNodes("/GeocodeResponse/result");
            if (node.Count == 0)
            {
                return postalCode;
            }
            txtadd.Text = node[0]["formatted_address"].InnerText.Trim();

            var xmlElm = doc["GeocodeResponse"]["result"].ChildNodes;
            foreach (XmlElement component in xmlElm)
            {
                // component["type"] is the first type child, so a component whose postal_code type
                // is not listed first is passed over.
                if (component.Name == "address_component" && component["type"].InnerText == "postal_code")
                {
                    postalCode = component["long_name"].InnerText;
                    break;
                }
            }
            txtpin.Text = postalCode;
            // btsave sends hfbal as @lat, while @long is taken directly from hflong.
            hfbal.Value = hflang.Value.Trim();
            return postalCode;
        }

        public void btlocation(object sender , EventArgs e)
        {
            divmapmodal.Visible = true;
        }

        /// <summary>
        /// The cookie, the message and the redirect all come after the insert, so a failed insert
        /// throws before the user gets a cookie.
        /// </summary>
        protected void btsave(object sender, EventArgs e)
        {

            dbconn();

            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcuserdtls", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@userid ", "0");
            cmd.Parameters.AddWithValue("@fname ", Convert.ToString(txtfname.Text).Trim());
            cmd.Parameters.AddWithValue("@lname ", Convert.ToString(txtlname.Text).Trim());
            cmd.Parameters.AddWithValue("@mob ", Convert.ToString(txtmob.Text).Trim());
            cmd.Parameters.AddWithValue("@mail ", Convert.ToString(txtmail.Text).Trim());
            // Convert.ToString turns a missing userpic session value into an empty string.
            cmd.Parameters.AddWithValue("@photo ", Convert.ToString(Session["userpic"]).Trim());
            cmd.Parameters.AddWithValue("@dob ", Convert.ToString(txtdob.Text).Trim());
            cmd.Parameters.AddWithValue("@agegroup ", Convert.ToString(drpagegroup.SelectedItem.Text.Trim()));
            cmd.Parameters.AddWithValue("@gender ", Convert.ToString(drpgender.SelectedValue).Trim());
            cmd.Parameters.AddWithValue("@usertype ", "User");
            cmd.Parameters.AddWithValue("@userstatus ", "Active");
            cmd.Parameters.AddWithValue("@pass ", Convert.ToString(txtpass.Text).Trim());
            cmd.Parameters.AddWithValue("@uadd ", Convert.ToString(txtadd.Text).Trim());
            cmd.Parameters.AddWithValue("@pincode ", Convert.ToString(txtpin.Text).Trim());
            cmd.Parameters.AddWithValue("@lat ", Convert.ToString(hfbal.Value).Trim());
            cmd.Parameters.AddWithValue("@long ", Convert.ToString(hflong.Value).Trim());
            cmd.Parameters.AddWithValue("@bloodgroups ", Convert.ToString(drpbloodgroup.SelectedItem.Text.Trim()));
            cmd.Parameters.AddWithValue("@exetype ", "insert");
            cmd.ExecuteNonQuery();
            con.Close();

            Session.Remove("userpic");
            userinfo["mob"] = txtmob.Text.Trim();
            userinfo["pin"] = txtpin.Text.Trim();
            // The cookie keeps mob and pin for a year; the other pages read them back through
            // userinforeq.
            userinfo.Expires = DateTime.Now.AddYears(1);
            Response.Cookies.Add(userinfo);

            sms.sendwamsg("+91" + txtmob.Text.Trim(), " Congrats !! " + txtfname.Text.Trim() + txtlname.Text.Trim() + " , Now You are our Friend. ");

            Response.Redirect("dashboard.aspx");
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            GetPostalCode();
            divmapmodal.Visible = false;
        }
    }
}
