/*
 * Session-lost warning page whose one button sends the browser to the login page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using POD.BLL;
using POD.Admin.App.UI;

namespace POD.Admin.App.Admin
{
    public partial class MissSessionWarn : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }

        protected void BtnToLogon_Click(object sender, EventArgs e)
        {
            string toLogonURL = HostPage.GetRootPath() + "/App/Admin/Logon.aspx";
            // Assigning window.top.location navigates the outermost window, so the login page
            // replaces any frameset instead of loading inside a frame.
            Response.Write("<script language='javascript'>window.top.location='" + toLogonURL + "';</script>");
        }
    }
}
