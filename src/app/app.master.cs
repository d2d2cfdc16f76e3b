/*
 * Master page for the user panel: every load, postbacks included, fills the profile sidebar, shows
 * a payment-due panel when the user has pending bills, and fills three counters. getimg runs first
 * because it sets the userid field that modalshow and Button2_Click query with. The methods share
 * the con, com and dr fields, opening through dbconn and closing before the next method runs; the
 * user is identified by the userinfo request cookie.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;

namespace Cosmetics.app
{
    public partial class app : System.Web.UI.MasterPage
    {
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        HttpCookie userinfo = new HttpCookie("userinfo");
        HttpCookie userinforeq = HttpContext.Current.Request.Cookies["userinfo"];
        public string userimg;
        public string userid;
        public string bg;
        /// <summary>
        /// Number of pending bills for the user, set by modalshow; Convert.ToInt16 throws for a
        /// count above 32767.
        /// </summary>
        short countdue;
        string pid;
        protected void Page_Load(object sender, EventArgs e)
        {
            getimg();
            modalshow();
            counttot();
        }

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        void getimg()
        {
            dbconn();
            string query = "select * from userdtls where mob=@mob";
            com = new SqlCommand(query, con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"].Trim()));
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                userimg = Convert.ToString(dr["gender"]);
                // First and last names are joined with no separator, so Ann and Lee give AnnLee.
                lblname.Text = Convert.ToString(dr["fname"]) + Convert.ToString(dr["lname"]);
                lblmob.Text = Convert.ToString(dr["mob"]);
                userid = Convert.ToString(dr["userid"]);
                bg = Convert.ToString(dr["bloodgroups"]);
            }
            dr.Close();
            con.Close();
            // Only Female ends with the female icon: the Male branch is followed by a separate if
            // whose else sets every non-Female value, Male and empty included, to the male icon.
            if (userimg == "Male")
            {
                imgpic.ImageUrl = "https://img.icons8.com/officel/80/person-male.png";
            }
            if (userimg == "Female")
            {
                imgpic.ImageUrl = "https://img.icons8.com/office/16/person-female-skin-type-1-2.png";
            }
            else
            {
                imgpic.ImageUrl = "https://img.icons8.com/officel/80/person-male.png";
            }
            // Only an exact match with the placeholder text, trailing spaces included, shows
            // Unknown; any other stored value is displayed as is.
            if (bg== "Select Blood Group                                                                                  ")
            {
                lblbloodgp.Text ="Unknown";
            }
            else
            {
                lblbloodgp.Text=bg;
            }


        }
        void counttot()
        {
            dbconn();
            // COUNT yields one row, so each of the three readers sets its label once; all three
            // run on the same open connection, each reader closed before the next command.
            com = new SqlCommand(" select isnull(count(sl),0) as countpackages from packages "
                + "where EXISTS (select packageid from pintopackage where packages.packageid= pintopackage.packageid" +
                " and pincode=@pin) " + "AND packagestatus='Active'", con);
            com.Parameters.AddWithValue("@pin", userinforeq.Values["pin"] ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lbltotservices.Text = Convert.ToString(dr["countpackages"]);
            }
            dr.Close();

            com = new SqlCommand("select isnull(count(sl),0) as countsubscription from subscription where substatus='Active' and mob=@mob", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"]) ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lbltotsubs.Text = Convert.ToString(dr["countsubscription"]);
            }
            dr.Close();

            com = new SqlCommand("select isnull(count(sl),0) as countbookedpackage from bookedpackage where bookingstatus='Pending' and mob=@mob", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(userinforeq.Values["mob"]) ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lblmyservices.Text = Convert.ToString(dr["countbookedpackage"]);
            }
            dr.Close();
            con.Close();


        }
        void modalshow()
        {
            dbconn();
            // userid is still null when getimg found no row, and the ?? sends an empty string in
            // its place.
            com = new SqlCommand("select isnull(count(sl),0) as countdue from userbilltoadmin where userid=@userid and paystatus='Pending'", con);
            com.Parameters.AddWithValue("@userid", userid ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                countdue = Convert.ToInt16(dr["countdue"]);
            }
            dr.Close();
            con.Close();
            if (countdue > 0)
            {
                dibmodal.Visible = true;
            }

            else
            {
                dibmodal.Visible = false;
            }
            dbconn();
            com = new SqlCommand("select * from userbilltoadmin where userid=@userid and paystatus='Pending'", con);
            com.Parameters.AddWithValue("@userid", userid ?? "");
            dr = com.ExecuteReader();
            // With several pending bills the last row read supplies pid and the amount, so the
            // panel shows one bill.
            while (dr.Read())
            {
                pid = Convert.ToString(dr["packageid"]);
                lblamount.Text = Convert.ToString(dr["totamount"]);
            }
            dr.Close();
            // Runs on the connection reopened above; with no pending bill pid stays null and an
            // empty id is sent.
            com = new SqlCommand("select packagename from packages where packageid=@packageid", con);
            com.Parameters.AddWithValue("@packageid", pid ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                lblservicena.Text = Convert.ToString(dr["packagename"]);
            }
            dr.Close();
            con.Close();

        }
        /// <summary>
        /// Marks every pending bill of the user as cash on delivery and Processing in one update,
        /// then hides the panel; userid is already set because Page_Load ran getimg earlier in this
        /// postback.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            dbconn();
            com = new SqlCommand("update userbilltoadmin set paytype='COD',paystatus='Processing' where userid=@userid and paystatus='Pending'", con);
            com.Parameters.AddWithValue("@userid", userid ?? "");
            com.ExecuteNonQuery();
            con.Close();
            dibmodal.Visible = false;
        }
    }
}
