/*
 * Code-behind for the Main1 admin page; its Page_Load handler is empty, so the page adds no
 * server-side behavior.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
 
using POD.Admin.App.UI;
using POD.BLL;
using POD.Model;

namespace POD.Admin.App.Admin
{
    public partial class Main1 : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
