/*
 * Lets the signed-in user change their password. BtnSave sends the current user ID, the old
 * password and the new password to BaseApp.ChangePassword, then reports the result in MessageBar.
 * Page_Load turns a MissSessionException into a redirect to MissSessionWarn.aspx under the site
 * root.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using POD.Admin.App.UI;


namespace POD.Admin.App.Admin
{
    public partial class ChangePasswordPopup : HostPage
    {      
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                
            }
            catch (MissSessionException)
            {
                string url = Server.HtmlEncode(GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(url);
            }
            catch (System.Threading.ThreadAbortException)
            {
                //don't do anything;
            }
            catch (Exception)
            {
                throw;
            }
           
        }
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
            try
            {
                string userid = GetCurrentUserID();
                // The new password is read from the confirmation box, TxtConfirmNewpass, not from
                // TxtNewPass.
                string newpassword = this.TxtConfirmNewpass.Text;
                string oldpassword = this.TxtOldPass.Text;

                ba.ChangePassword(userid,oldpassword,newpassword);
                
                // Success is reported whenever ChangePassword returns without throwing. If it
                // throws, the exception's Message is shown as the error instead.
                SetMessage(MessageBar, "密码修改成功", HostPage.MessageType.Info);
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
    }
}
