/*
 * Main page code-behind whose load handler does no work on first request or postback; an exception
 * during load is passed to LogException and not rethrown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Anole.Common;
using POD.Model;
using POD.BLL;
using POD.Admin.App.UI;

namespace POD.Admin.App.Admin
{
    public partial class Main : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsPostBack)
                {
                }
            }
            catch (Exception ex)
            {
                this.LogException(ex);
            }
        }
    }
}
