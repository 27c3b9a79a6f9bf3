/*
 * Shows the signed-in user's ID and name on the admin home page, hides menu entries by role, and
 * logs the user out on request. Page_Load reads the session profile only on the first request. A
 * missing session sends the browser to the session warning page. The logout handler calls
 * Profile.Logout and then sends the parent window to the logon page, logging and rethrowing any
 * failure.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using POD.BLL;
using POD.Model;
using POD.Admin.App.UI;

namespace POD.Admin.App.Admin
{
    public class Index : HostPage
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Label LabUID;
        protected Label LabShortName;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Menu_Query;
        protected System.Web.UI.HtmlControls.HtmlGenericControl List_OrderLoad;
        protected System.Web.UI.HtmlControls.HtmlGenericControl List_OrderQuery;
        protected System.Web.UI.HtmlControls.HtmlGenericControl List_UnUpdateRecordQuery;
        protected System.Web.UI.HtmlControls.HtmlGenericControl List_UpdatedRecordQuery;
        protected System.Web.UI.HtmlControls.HtmlGenericControl List_VTDR;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Li1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Menu_Basic;
        protected System.Web.UI.HtmlControls.HtmlGenericControl List_UserManage;
        protected System.Web.UI.HtmlControls.HtmlGenericControl List_MobileInfo;
        protected Button BtnLogonOut;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs only on the first request, so the profile is read once per page visit and
                // not on each postback.
                if (this.IsPostBack == false)
                {

                    UserSession userProfile = POD.Admin.App.UI.Profile.GetProfile();
                    // With no profile, the labels stay blank and every menu entry stays visible.
                    if (userProfile != null)
                    {
                        this.LabUID.Text = userProfile.UserID;
                        this.LabShortName.Text = userProfile.UserName;
                        // Role matching ignores case. ADMIN changes nothing, OP loses only the
                        // user management entry, and CUS loses the whole Basic menu. Any other
                        // role matches no case, so every entry stays shown.
                        switch (userProfile.UserRole.ToUpper())
                        {
                            case "ADMIN":
                            
                                break;
                            case "OP":
                                //非管理员
                                this.List_UserManage.Visible = false;
                
                                break;
                            case "CUS":
                                //客户
                                this.Menu_Basic.Visible = false;
                               
                                break ;
                        }
                    }          
                   
                }
            }
            catch (POD.Admin.App.UI.MissSessionException)
            {
                // The session check failed, so the browser is sent to the warning page under the
                // site root.
                string urlDirect = HttpUtility.HtmlEncode(GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(urlDirect);
            }
            catch (System.Threading.ThreadAbortException)
            { }
            catch (Exception)
            {
                throw;
            }
        }

        protected void BtnLogonOut_Click(object sender, EventArgs e)
        {
            try
            {
                //用户注销
                POD.Admin.App.UI.Profile.Logout();
                // parent.location navigates the enclosing window rather than this page's own
                // frame, so the whole layout is replaced by Logon.aspx.
                ClientScript.RegisterClientScriptBlock(this.GetType(), "reload", "<script type=\"text/javascript\">parent.location='Logon.aspx';</script>");
            }
            catch (Exception ex)
            {
                // Failures are logged under this page type and rethrown, so the script block is
                // not registered.
                log4net.ILog log = log4net.LogManager.GetLogger(typeof(Index));
                log.Error(null, ex);
                throw;
            }
        }
    }
}
