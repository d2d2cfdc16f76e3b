/*
 * Code-behind whose load handler does nothing, so the page shows only its markup.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cosmetics.app
{
    public partial class drugs : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }
    }
}
