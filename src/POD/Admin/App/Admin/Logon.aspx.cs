/*
 * Signs a user in from a user name and password form. On a valid submit the credentials go to
 * BaseApp.GetUserInfo, and the returned record decides the outcome. A missing record or a status
 * other than "1" keeps the user on the page with a message. An unexpired password stores a
 * UserSession and issues the forms-authentication redirect, while an expired one is sent to the
 * password change page. Unexpected errors are logged and rethrown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using log4net;
using POD.BLL;
using POD.Model;
using POD.Admin.App.UI;

namespace POD.Admin.App.Admin
{
    public class Logon : HostPage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TxtUserName;
        protected RequiredFieldValidator RFVUserName;
        protected TextBox TxtPassword;
        protected RequiredFieldValidator RFVPwd;
        protected Button BtnConfirm;
        protected Label LabMessage;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region btn event

        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            // A redirect that ends the response raises ThreadAbortException; it is swallowed so
            // that a normal sign-in redirect is neither logged nor rethrown as an error.
            try
            {
                if (Page.IsValid)
                {
                    LogonProcess(TxtUserName.Text, TxtPassword.Text);
                }
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception ex)
            {
                ILog log = LogManager.GetLogger(typeof(Logon));
                log.Error(null, ex);
                throw;
            }
        }

        #endregion

        #region function

        private void LogonProcess(string username, string pwd)
        {
            BaseApp bu = new BaseApp();
            UserInfo userinfo = bu.GetUserInfo(username, pwd);
            if (userinfo == null)
            {
                LabMessage.Text = "“用户名”或“密码”错误。";
                TxtPassword.Focus();
            }
            else if (userinfo.Status != "1")
            {
                LabMessage.Text = "此用户已被禁用。";
                TxtUserName.Focus();
            }
            else if (userinfo.ExpireDate >= DateTime.Now)
            {
                // The session is stored before the redirect because later pages read it through
                // Profile.GetProfile, which throws MissSessionException when it is absent.
                Profile.SaveProfile(new UserSession(userinfo.ID, userinfo.UserID, userinfo.Role, userinfo.UserType, userinfo.UserName));
                FormsAuthentication.RedirectFromLoginPage(userinfo.UserID, false);
            }
            else
            {
                ShowAndRedirect(this, "您的密码已过期，请修改！", "../Admin/ChangePassword.aspx");
            }
        }

        #endregion
    }
}
