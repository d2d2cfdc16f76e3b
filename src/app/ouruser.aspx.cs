/*
 * Runs sms.userpanelcookies on every load; the page has no other server-side logic.
 */
using Cosmetics.admin;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cosmetics.app
{
    public partial class ouruser : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            sms.userpanelcookies();
        }
    }
}
