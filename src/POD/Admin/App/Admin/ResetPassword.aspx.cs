/*
 * Lets an administrator set a new password for the user whose numeric ID comes from the UserID
 * query parameter, either typed in or filled in by the generator button. Generating a password
 * only puts it in the text box, so nothing is stored until Save is clicked. Both actions report
 * success, or the exception text, in the message bar.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using POD.Admin.App.UI;
using POD.BLL;

namespace POD.Admin.App.Admin
{
    public partial class ResetPassword : HostPage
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
                return;
            }
            catch (Exception)
            {
                throw;
            }                
        }

        /// <summary>
        /// 保存重置密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            BaseApp modelManager = new BaseApp();
            try
            {
                // q returns an empty string when UserID is absent, so int.Parse throws here and
                // the catch shows the parse error instead of resetting any account.
                int userid = int.Parse(q("UserID"));
                // Surrounding spaces are dropped, so a password typed as " abc " is passed on as
                // "abc".
                string pwd = TxtNewPass.Text.Trim();
                modelManager.ResetPassword(userid, pwd);
                SetMessage(MessageBar, "重置密码成功", MessageType.Info);                
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

        /// <summary>
        /// 随机生成密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnGeneratePWD_Click(object sender, EventArgs e)
        {
            try
            {
                BaseApp modelManager = new BaseApp();               
                // The generated value only lands in the text box, and the administrator still has
                // to press Save for it to take effect.
                TxtNewPass.Text = modelManager.GeneratePWD();
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }
    }
}
