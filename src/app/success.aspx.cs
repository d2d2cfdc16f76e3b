/*
 * Confirmation page whose only server-side work is calling sms.userpanelcookies on every load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Cosmetics.admin;

namespace Cosmetics.app
{
    public partial class success : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
        }
    }
}
