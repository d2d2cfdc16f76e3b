/*
 * Collects the bill amount after a delivery. Every load reads the customer's mobile and name from
 * userdtls for the userid query value. Button2 updates the spbilltoadmin row for the booking,
 * package, user and provider with the amount and status Pending, and stops if no row matched.
 * Otherwise it runs prcuserbilltoadmin with exetype insert, messages the customer through
 * sms.sendwamsg, and hides the amount dialog.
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
using Cosmetics.admin;

namespace Cosmetics.SP
{
    public partial class success : System.Web.UI.Page
    {
        HttpCookie spinfo = new HttpCookie("spinfo");
        HttpCookie spinforeq = HttpContext.Current.Request.Cookies["spinfo"];
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        /// <summary>
        /// phn and na are filled by getmob in Page_Load, which runs before Button2_Click in the
        /// same request.
        /// </summary>
        string phn;
        string na;
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.sppanelcookies();

            getmob();
        }


        

        public void dbconn()
        {
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {

            dbconn();
            com = new SqlCommand("update spbilltoadmin set amount=@amount,amtstatus='Pending' where bookid=@bookid and packageid=@packageid and userid=@userid and spmob=@mob", con);
            // The amount is passed as text, so SQL Server converts it to the column's type.
            com.Parameters.AddWithValue("@amount", Convert.ToString(txtamount.Text.Trim()));
            com.Parameters.AddWithValue("@bookid", Convert.ToString(Request.QueryString["bookid"]) ?? "");
            com.Parameters.AddWithValue("@packageid", Convert.ToString(Request.QueryString["packageid"]) ?? "");
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");
            com.Parameters.AddWithValue("@mob", Convert.ToString(spinforeq.Values["mob"]) ?? "");
            // Zero affected rows means no bill row exists for this booking, package, user and
            // provider. The procedure and message are then skipped, and the dialog stays visible.
            if (com.ExecuteNonQuery() == 0)
            {
                con.Close();
                return;
            }

            SqlCommand cmd = new SqlCommand();
            cmd = new SqlCommand("prcuserbilltoadmin", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@bookid ", Convert.ToString(Request.QueryString["bookid"]));
            cmd.Parameters.AddWithValue("@userid ", Convert.ToString(Request.QueryString["userid"]));
            cmd.Parameters.AddWithValue("@packageid ", Convert.ToString(Request.QueryString["packageid"]));
            cmd.Parameters.AddWithValue("@amount ", Convert.ToString(txtamount.Text).Trim());
            cmd.Parameters.AddWithValue("@billby ", Convert.ToString(spinforeq.Values["mob"]).Trim());
            cmd.Parameters.AddWithValue("@exetype ", "insert");

            cmd.ExecuteNonQuery();
            con.Close();

            // If getmob found no user, phn and na are null and Trim throws here, after the
            // database writes have already run.
            sms.sendwamsg("+91" + phn.Trim(), " Dear Customer !! " + na.Trim() + " , Your service is successfully delivered by our service provider " + Convert.ToString(spinforeq.Values["mob"].Trim()) + "Your total amount of bill ₹" + txtamount.Text.Trim());
            divmodal.Visible = false;

        }

        void getmob()
        {

            dbconn();
            com = new SqlCommand("select mob,fname,lname from userdtls where userid=@userid", con);
            com.Parameters.AddWithValue("@userid", Convert.ToString(Request.QueryString["userid"]) ?? "");

            dr = com.ExecuteReader();

            while (dr.Read())
            {
                phn = Convert.ToString(dr["mob"]);
                // First and last name are joined with no separator between them.
                na = Convert.ToString(dr["fname"]) + Convert.ToString(dr["lname"]);
            }
            dr.Close();
            con.Close();

        }


    }
}
