/*
 * Detail page for one booking, identified by the bookid, userid and packageid query values. It
 * moves the booking through Processing, Complete and Delivered. On every load, getdata fills the
 * customer labels only if the booking's pincode is mapped to the provider, and otherwise redirects
 * to tasks.aspx. getdata also loads the package description, the provider's name and id, and the
 * customer location. checkstatus then reads the taskstatus flags to choose which action controls
 * show. Button3, Button4 and Button5 each set one flag and the matching bookingstatus, message the
 * customer, and reload; Button5 goes to success.aspx instead.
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
using Cosmetics.admin;

namespace Cosmetics.SP
{
    public partial class taskdetails : System.Web.UI.Page
    {
        HttpCookie spinfo = new HttpCookie("spinfo");
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        /// <summary>
        /// Public values filled by getdata during each request.
        /// </summary>
        public string contact;
        public string spname;
        public string lat;
        public string longg;
        public string id;
        /// <summary>
        /// The three status flags stay 0 when no taskstatus row exists.
        /// </summary>
        public short processing;
        public short complete;
        public short delivered;
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.sppanelcookies();

            // Both methods also run on postbacks before any click handler, so spname, id and the
            // labels are fresh when a handler reads them.
            getdata();
            checkstatus();
        }







        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }


        void getdata()
        {
            dbconn();
            // Access is gated on the pincode mapping only, not on the service mapping used by the
            // dashboard list.
            com = new SqlCommand("select * from bookedpackage where bookid=@bookid and userid=@userid and EXISTS (SELECT pincode FROM pintosp WHERE pintosp.pincode = bookedpackage.pincode and spmob=@mob)", con);
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"]) ?? "");

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lbluname.Text = Convert.ToString(dr["username"]);
                lblusarname.Text= Convert.ToString(dr["username"]);
                lblpackagena.Text = Convert.ToString(dr["packagename"]);
                lblmob.Text = Convert.ToString(dr["mob"]);
                contact = "+91" + Convert.ToString(dr["mob"]);
                lblcontact.Text = Convert.ToString(dr["mob"]);

                // Keeps the first ten characters of the value's string form. A shorter value makes
                // Substring throw.
                lblbookfor.Text = (Convert.ToString(dr["bookfor"]).Substring(0,10));
                lblpin.Text = Convert.ToString(dr["pincode"]);
                lbladd.Text = Convert.ToString(dr["useradd"]);
            }
            // HasRows is checked after the loop. With no matching booking, Response.Redirect ends
            // the request, so the later queries do not run.
            if (!dr.HasRows)
            {
                con.Close();
                Response.Redirect("tasks.aspx");
            }
            dr.Close();

            // The description is looked up by the packageid query value, separately from the
            // booking row.
            com = new SqlCommand("select packagedesc from packages where packageid=@packageid", con);
            com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? "");

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lbltaskdesc.Text = Convert.ToString(dr["packagedesc"]);

            }
            dr.Close();
            com = new SqlCommand("select spname,spid from serviceprovider where spmob=@mob", con);
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"]) ?? "");

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                spname = Convert.ToString(dr["spname"]).Trim();
                id = Convert.ToString(dr["spid"]);

            }
            dr.Close();
            // If the user has several address rows, the last one read wins.
            com = new SqlCommand("select lat,long from useraddress where userid=@userid", con);
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                lat = Convert.ToString(dr["lat"]);
                longg = Convert.ToString(dr["long"]);
            }
            dr.Close();

            // The direction button hides when lat equals this exact text, including its trailing
            // spaces, or when no address row was found. Any other value, including an empty
            // string, shows it.
            if (lat == "Admin add                                                                                           ")
            {
                btdirection.Visible = false;
            }
            else if (lat == null)
            {
                btdirection.Visible = false;
            }
            else
            {
                btdirection.Visible = true;
            }


            con.Close();
            
        }

        void checkstatus()
        {

            dbconn();
            // If several rows match, the last one read sets the flags.
            com = new SqlCommand("select * from taskstatus where bookid=@bookid and userid=@userid", con);
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                processing = Convert.ToInt16(dr["processing"]);
                complete = Convert.ToInt16(dr["complete"]);
                delivered = Convert.ToInt16(dr["delivered"]);

            }
            dr.Close();
            con.Close();

            // Once processing is 1, the start control hides and the call/direction block shows.
            // Otherwise that block keeps its markup visibility.
            if (processing == 1)
            {
                divstarttask.Visible = false;
                divcllordirection.Visible = true;
            }
            else
            {
                divstarttask.Visible = true;

            }

            // Worked cases: with flags 1,0,0 the complete button shows, and the deliver button
            // keeps its markup state. With 1,1,0 the complete button hides and the deliver button
            // shows. With 1,1,1 both hide. The single & on bools gives the same result as &&.
            if (complete == 1)
            {
                btcomplete.Visible = false;
            }
            else if (processing == 1 & complete == 0)
            {
                divcomordel.Visible = true;
                btcomplete.Visible = true;
            }

            if (delivered == 1)
            {
                btdelivered.Visible = false;

            }
            else if (complete == 1 & delivered == 0)
            {
                divcomordel.Visible = true;
                btdelivered.Visible = true;
            }

        }


        protected void Button3_Click(object sender, EventArgs e)
        {
            dbconn();
            com = new SqlCommand("update bookedpackage SET bookingstatus ='Processing', dboyid=@id,dboymob=@mob,dboyname=@spname where bookid=@bookid and userid=@userid", con);
            // id and spname come from getdata earlier in this request. If no provider row was
            // found, empty strings are stored.
            com.Parameters.AddWithValue("@id", id ?? "");
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"].Trim()));
            com.Parameters.AddWithValue("@spname", spname ?? "");
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.ExecuteNonQuery();
            com = new SqlCommand("update taskstatus SET processing ='1' where bookid=@bookid and userid=@userid", con);
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.ExecuteNonQuery();


            SqlCommand cmd = new SqlCommand();
            // The two updates and this procedure run as separate statements without a transaction.
            // If a later one fails, the earlier ones stay applied.
            cmd = new SqlCommand("prcspbilltoadmin", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@bookid ", Convert.ToString(Request.QueryString["bookid"]));
            cmd.Parameters.AddWithValue("@userid ", Convert.ToString(Request.QueryString["userid"]));
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(Request.QueryString["packageid"]));
            cmd.Parameters.AddWithValue("@spmob ", Convert.ToString(spinforeq.Values["mob"]).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "insert");

            cmd.ExecuteNonQuery();
            con.Close();

            // lblmob and lblusarname were filled by getdata from the booking row in this same
            // request.
            sms.sendwamsg("+91" + lblmob.Text.Trim(), " Congrats !! " + lblusarname.Text.Trim() + " , Your service is under process of our service provider " + spname.Trim() + " , or call " + Convert.ToString(spinforeq.Values["mob"].Trim()));

            // Reloading with the same three query values makes checkstatus show the next step.
            Response.Redirect("taskdetails.aspx?bookid=" + Request.QueryString["bookid"] + "&userid=" + Request.QueryString["userid"] + "&packageid=" + Request.QueryString["packageid"]);
        }

        protected void Button4_Click(object sender, EventArgs e)
        {
            dbconn();
            // Sets the complete flag first, then the booking status. Neither statement checks the
            // processing flag here.
            com = new SqlCommand("update taskstatus set complete='1' where bookid=@bookid and userid=@userid", con);
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.ExecuteNonQuery();
            com = new SqlCommand("update bookedpackage SET bookingstatus ='Complete' where bookid=@bookid and userid=@userid", con);
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.ExecuteNonQuery();
           
            con.Close();

            sms.sendwamsg("+91" + lblmob.Text.Trim(), " Congrats !! " + lblusarname.Text.Trim() + " , Your service is Completed by our service provider " + spname.Trim() + " , you can also call " + Convert.ToString(spinforeq.Values["mob"].Trim()));

            Response.Redirect("taskdetails.aspx?bookid=" + Request.QueryString["bookid"] + "&userid=" + Request.QueryString["userid"] + "&packageid=" + Request.QueryString["packageid"]);
        }

        protected void Button5_Click(object sender, EventArgs e)
        {

            dbconn();
            // Marks the booking as delivered in both tables, in the same order as Button4.
            com = new SqlCommand("update taskstatus set delivered='1' where bookid=@bookid and userid=@userid", con);
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.ExecuteNonQuery();
            com = new SqlCommand("update bookedpackage SET bookingstatus ='Delivered' where bookid=@bookid and userid=@userid", con);
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.ExecuteNonQuery();
           
            con.Close();

            sms.sendwamsg("+91" + lblmob.Text.Trim(), " Congrats !! " + lblusarname.Text.Trim() + " , Your service is Successfully Delivered by our service provider " + spname.Trim());

            // Passes the same three values to success.aspx, which uses them to find the bill row
            // and the customer.
            Response.Redirect("success.aspx?bookid=" + Request.QueryString["bookid"] + "&userid=" + Request.QueryString["userid"] + "&packageid=" + Request.QueryString["packageid"]);

        }
    }
}
