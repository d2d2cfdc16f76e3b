/*
 * Admin page code-behind that lists rows of the suggestion table by status, shows one suggestion's
 * text, and then changes that suggestion's status or deletes it. On first load it binds the
 * Pending rows. When the query string carries exe=show or exe=delete with a sugid, it also fills
 * the text box and reveals the matching action button. The buttons act on the sugid still in the
 * query string, then redirect to the bare page, which comes back with the Pending list. Each query
 * opens its own connection through dbconn into the shared con field.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
namespace Cosmetics.admin
{
    public partial class suggestion : System.Web.UI.Page
    {
        /// <summary>
        /// dbconn reassigns con on every call, so con holds whichever connection the latest call
        /// opened. The methods here close it before returning when no exception occurs.
        /// </summary>
        SqlCommand com;
        SqlConnection con;
        SqlDataReader dr;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any data is read.
            sms.chkcookies();
            // Bound on the first request only; on a postback the list shown stays until a handler rebinds it.
            if (!IsPostBack)
            {
                loadsugge();
                // Without exe in the query string, showdata changes nothing.
                showdata();
            }
     
        }
        public void dbconn()
        {
            // Convert.ToString of the settings entry yields its connection string. When no entry
            // named cs exists it yields an empty string, and Open then throws.
            con = new SqlConnection(Convert.ToString(ConfigurationManager.ConnectionStrings["cs"]));
            con.Open();
        }
        protected void opc1(object sender, PagePropertiesChangingEventArgs e)
        {
            var dpCtrl = this.lvacsugg.FindControl("DataPager1") as DataPager;
            // Passing false stops the pager from binding itself, and loadsugge does the rebind.
            // Because that rebind always loads Pending rows, paging after a status search goes
            // back to the Pending list.
            dpCtrl.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            loadsugge();
        }
        void loadsugge()
        {
            // Binds every Pending suggestion, highest sl first. Any exception is swallowed, which
            // leaves the list as it was cleared.
            try
            {
                lvacsugg.Items.Clear();
                dbconn();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.CommandText = "SELECT * from suggestion where suggstatus='Pending' order by sl desc ";
                    cmd.Connection = con;
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        DataTable dt = new DataTable();


                        // Fill leaves an already open connection open, so the Close below is still
                        // needed.
                        sda.Fill(dt);
                        lvacsugg.DataSource = dt;
                        lvacsugg.DataBind();
                    }
                }
                con.Close();

            }
            catch (Exception)
            {
            }
        }
        void showdata()
        {
            // exe=show displays the text with Button1, which saves a new status.
            if (Request.QueryString["exe"] == "show")
            {
                Button1.Visible = true;
                Button2.Visible = false;

                dbconn();
                com = new SqlCommand("select sugdesc from suggestion where sugid=@sugid", con);
                // The ?? turns a missing sugid into an empty-string parameter instead of null.
                com.Parameters.AddWithValue("@sugid", Convert.ToString(Request.QueryString["sugid"]) ?? string.Empty);
                dr = com.ExecuteReader();
                // If several rows share the sugid, the last one read sets the text.
                while (dr.Read())
                {
                    txtshow.Text = Convert.ToString(dr["sugdesc"]);

                }
                dr.Close();
                con.Close();

            }

            // exe=delete displays the same text but offers Button2, which deletes the row.
            if (Request.QueryString["exe"] == "delete")
            {
                Button1.Visible = false;
                Button2.Visible = true;


                dbconn();
                com = new SqlCommand("select sugdesc from suggestion where sugid=@sugid", con);
                com.Parameters.AddWithValue("@sugid", Convert.ToString(Request.QueryString["sugid"]) ?? string.Empty);
                dr = com.ExecuteReader();
                while (dr.Read())
                {
                    txtshow.Text = Convert.ToString(dr["sugdesc"]);

                }
                dr.Close();
                con.Close();

            }



        }



        protected void Button1_Click(object sender, EventArgs e)
        {
            dbconn();
            // Stores the trimmed dropdown text as the status. The row appears under a search only
            // if that text is spelled Pending, Processing or Solved, as the list queries expect.
            com = new SqlCommand("update suggestion set suggstatus =@status where sugid=@sugid", con);
            com.Parameters.AddWithValue("@status", drpstatus.SelectedItem.Text.Trim());
            com.Parameters.AddWithValue("@sugid", Convert.ToString(Request.QueryString["sugid"]) ?? string.Empty);

 
            com.ExecuteNonQuery();
            con.Close();
            // The redirect drops the query string, so the reload shows the Pending list with no
            // suggestion selected.
            Response.Redirect("suggestion.aspx");



        }

        protected void Button2_Click(object sender, EventArgs e)
        {

            dbconn();
            // Removes the row named by the query-string sugid. The redirect below then returns to
            // the plain list.
            com = new SqlCommand("delete from suggestion where sugid=@sugid", con);
            com.Parameters.AddWithValue("@sugid", Convert.ToString(Request.QueryString["sugid"]) ?? string.Empty);
            com.ExecuteNonQuery();
            con.Close();
            Response.Redirect("suggestion.aspx");

        }

        protected void searchbystat(object sender, EventArgs e)
        {
            // Index 0 leaves the list as it is. Indices 1, 2 and 3 bind the Processing, Pending
            // and Solved rows respectively, each highest sl first.
            if (drpsearch.SelectedIndex != 0)
            {
                if (drpsearch.SelectedIndex == 1)
                {
                    lvacsugg.Items.Clear();
                    dbconn();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = "SELECT * from suggestion where suggstatus='Processing' order by sl desc ";
                        cmd.Connection = con;
                        using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();


                            sda.Fill(dt);
                            lvacsugg.DataSource = dt;
                            lvacsugg.DataBind();
                        }
                    }
                    // These branches have no try/catch, so a database error reaches the page
                    // instead of leaving an empty list.
                    con.Close();
                }
                else if (drpsearch.SelectedIndex == 2)
                {
                    lvacsugg.Items.Clear();
                    dbconn();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = "SELECT * from suggestion where suggstatus='Pending' order by sl desc ";
                        cmd.Connection = con;
                        using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();


                            sda.Fill(dt);
                            lvacsugg.DataSource = dt;
                            lvacsugg.DataBind();
                        }
                    }
                    con.Close();
                }
                else if (drpsearch.SelectedIndex == 3)
                {
                    lvacsugg.Items.Clear();
                    dbconn();
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.CommandText = "SELECT * from suggestion where suggstatus='Solved' order by sl desc ";
                        cmd.Connection = con;
                        using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                        {
                            DataTable dt = new DataTable();


                            sda.Fill(dt);
                            lvacsugg.DataSource = dt;
                            lvacsugg.DataBind();
                        }
                    }
                    con.Close();
                }

            }
        }
    }
}
