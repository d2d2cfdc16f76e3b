/*
 * Shows one package, chosen by the packageid query value, and decides whether the visitor sees the
 * booking button or the subscription button. showdata refills the labels on every request. package
 * runs only on the first load and sets button visibility from the offerend application setting and
 * from two counts taken for the mobile number in the userinfo cookie. Both buttons simply redirect
 * and carry no query string.
 */
using Cosmetics.admin;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;

namespace Cosmetics.app
{
    public partial class servicedetails : System.Web.UI.Page
    {
        private SqlCommand com;
        private SqlConnection con;
        private SqlDataReader dr;
        DateTime currdate, enddate;
        /// <summary>
        /// f counts the visitor's bookings and cs counts their active subscriptions to this
        /// package; Convert.ToInt16 throws on counts above 32767.
        /// </summary>
        Int16 f,cs;

        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = System.Web.HttpContext.Current.Request.Cookies["userinfo"];

        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
            showdata();
            if (!IsPostBack)
            {
                package();
            }
        }
        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        private void package()
        {
            dbconn();
            com = new SqlCommand("select isnull(count(sl),0) as countsubs from subscription where packageid=@packageid and mob=@mob and substatus='Active'", con);
            com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? "");
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                cs = Convert.ToInt16(dr["countsubs"]);
            }
            dr.Close();
            con.Close();


            // Formatting the time of day and parsing it back gives today's date at the current
            // time, and that value is compared with offerend.
            currdate = Convert.ToDateTime(DateTime.Now.ToString("HH:mm:ss"));
            enddate = Convert.ToDateTime(ConfigurationManager.AppSettings["offerend"]);
            // After offerend, only a visitor with an active subscription gets the booking button;
            // otherwise both buttons keep their markup visibility.
            if (currdate >= enddate)
            {
                if (cs > 0)
                {
                    btbook.Visible = true;
                    btsubs.Visible = false;
                }
            }
            else
            {
                dbconn();
                com = new SqlCommand("select ISNULL(COUNT(sl),0) as countservice from bookedpackage where mob=@mob", con);
                com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    f = Convert.ToInt16(dr["countservice"]);
                }
                dr.Close();
                con.Close();
                // Before offerend, fewer than five bookings of any package shows the booking
                // button. Five or more shows booking only when the visitor has an active
                // subscription here, and subscription otherwise. For example, f = 6 and cs = 0
                // shows btsubs, while f = 3 shows btbook.
                if (f >= 5)
                {
                    if (cs > 0)
                    {
                        btbook.Visible = true;
                        btsubs.Visible = false;
                    }
                    else
                    {
                        btbook.Visible = false;
                        btsubs.Visible = true;
                    }
                }
                else
                {
                    btbook.Visible = true;
                    btsubs.Visible = false;
                }
            }
        }

        private void showdata()
        {
            dbconn();

            com = new SqlCommand("select * from packages where packageid=@packageid", con);
            com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? "");
            dr = com.ExecuteReader();
            // If packageid matches no row the labels keep their markup text; with several matching
            // rows the last one wins.
            while (dr.Read())
            {
                lblservicename.Text = Convert.ToString(dr["packagename"]);
                lblprice.Text = Convert.ToString(dr["amount"]);
                lbldetails.Text = Convert.ToString(dr["packagedesc"]);
            }
            dr.Close();
            con.Close();
        }

        protected void btbook_Click(object sender, EventArgs e)
        {
            Response.Redirect("booking.aspx");
        }

        protected void btsubs_Click(object sender, EventArgs e)
        {
            Response.Redirect("subscription.aspx");
        }
    }
}
