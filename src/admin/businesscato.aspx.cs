/*
 * Keeps the businesscato table: it lists the categories newest first in lvacpin and writes
 * inserts, updates and deletes through the prcbusinesscato procedure, which is told the operation
 * in @exetype. With exe=edit or exe=delete and a catoid in the query string, showdata fills
 * txtcato and drpstatus from that category and shows Button3 or Button4 in place of Button2. The
 * update and delete handlers read catoid from the query string, which the postback URL keeps. Each
 * write redirects to businesscato.aspx with no query string, which returns to the plain list and
 * an empty form.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
namespace Cosmetics.admin
{
    public partial class businesscato : System.Web.UI.Page
    {
        /// <summary>
        /// dbconn stores a newly opened connection in con, and loadpin and showdata use it with com
        /// and dr and then close it.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        protected void Page_Load(object sender, EventArgs e)
        {
           sms.chkcookies();
            if (!IsPostBack)
            {
                loadpin();
                showdata();
            }
        }
        public void dbconn()
        {
           
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        /// <summary>
        /// Sets the pager's new start row and page size without binding, then loadpin queries and
        /// binds the new page.
        /// </summary>
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            DataPager pager1 = lvacpin.FindControl("DataPager1") as DataPager;
            pager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadpin();
        }
        /// <summary>
        /// The catch closes the shared connection, so a failed fill or bind does not leave it open;
        /// no message is shown.
        /// </summary>
        private void loadpin()
        {
            try
            {
                lvacpin.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from businesscato order by sl desc ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        lvacpin.DataSource = dt;
                        lvacpin.DataBind();
                    }
                }
                  
                con.Close();
            }
            catch (Exception ex)
            {
                con.Close();
            }
        }
  /// <summary>
  /// The edit and delete branches read the same row and differ only in which button replaces
  /// Button2. Values are trimmed, and the stored status must equal a drpstatus item value to be
  /// selected; with no matching row the form stays empty but the buttons still change.
  /// </summary>
  private void showdata()
        {
        if (Request.QueryString["exe"] == "edit")
        {
            Button2.Visible = false;
            Button3.Visible = true;
            dbconn();
            com = new SqlCommand("select * from businesscato where catoid=@catoid", con);
            com.Parameters.AddWithValue("@catoid", Convert.ToString(Request.QueryString["catoid"]) ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                txtcato.Text = Convert.ToString(dr["catoname"]).Trim();
                drpstatus.SelectedValue = Convert.ToString(dr["catostatus"]).Trim();
            }
            dr.Close();
            con.Close();
        }
        if (Request.QueryString["exe"] == "delete")
        {
            Button2.Visible = false;
            Button4.Visible = true;
            dbconn();
            com = new SqlCommand("select * from businesscato where catoid=@catoid", con);
            com.Parameters.AddWithValue("@catoid", Convert.ToString(Request.QueryString["catoid"]) ?? "");
            dr = com.ExecuteReader();
            while (dr.Read())
            {
                txtcato.Text = Convert.ToString(dr["catoname"]).Trim();
                drpstatus.SelectedValue = Convert.ToString(dr["catostatus"]).Trim();
            }
            dr.Close();
            con.Close();
        }
        
        }
        protected void btsave(object sender ,EventArgs e)
        {
              
            dbconn();
            SqlCommand sqlComm = new SqlCommand();
              sqlComm = new SqlCommand("prcbusinesscato", con);
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Parameters.AddWithValue("@catoid ", "0");
            sqlComm.Parameters.AddWithValue("@catoname ", Convert.ToString(txtcato.Text).Trim());
            // Saves the text of the status item while showdata selects by value, so the two must
            // be equal for a saved status to reload.
            sqlComm.Parameters.AddWithValue("@catostatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());
            sqlComm.Parameters.AddWithValue("@exetype ", "insert");
            sqlComm.ExecuteNonQuery();
            con.Close();
            Response.Redirect("businesscato.aspx");
     

        }
        protected void btupdate(object sender, EventArgs e)
        {

            dbconn();
            SqlCommand sqlComm = new SqlCommand();
            sqlComm = new SqlCommand("prcbusinesscato", con);
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Parameters.AddWithValue("@catoid ", Convert.ToString(Request.QueryString["catoid"]));
            sqlComm.Parameters.AddWithValue("@catoname ", Convert.ToString( txtcato.Text).Trim());
            sqlComm.Parameters.AddWithValue("@catostatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());
            sqlComm.Parameters.AddWithValue("@exetype ", "update");
            sqlComm.ExecuteNonQuery();
            con.Close();
            Response.Redirect("businesscato.aspx");


        }
        protected void delete(object sender, EventArgs e)
        {

            dbconn();
            SqlCommand sqlComm = new SqlCommand();
            sqlComm = new SqlCommand("prcbusinesscato", con);
            sqlComm.CommandType = CommandType.StoredProcedure;
            sqlComm.Parameters.AddWithValue("@catoid ", Convert.ToString(Request.QueryString["catoid"]));
            // The name and status go along with the delete, as the form holds them once showdata
            // has filled it in delete mode.
            sqlComm.Parameters.AddWithValue("@catoname ", Convert.ToString(txtcato.Text).Trim());
            sqlComm.Parameters.AddWithValue("@catostatus ", Convert.ToString(drpstatus.SelectedItem.Text).Trim());
            sqlComm.Parameters.AddWithValue("@exetype ", "delete");
            sqlComm.ExecuteNonQuery();
            con.Close();
            Response.Redirect("businesscato.aspx");


        }
    }
}
