/*
 * Handles the password-change form. The confirm button trims the user name, current password and
 * new password, then passes them to BaseApp.ChangePassword. On success it shows a message and
 * redirects to Logon.aspx; on any exception it shows that exception's message instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using POD.BLL;
using POD.Admin.App.UI;

namespace POD.Admin.App.Admin
{
    public partial class ChangePassword : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void BtnConfirm_Click(object sender, EventArgs e)
        {
            var bll = new BaseApp();
            try
            {
                string userNO = this.TxtUserName.Text.Trim();
                string pwd = this.TxtPassword.Text.Trim();
                string newPwd = this.TxtNewPassword.Text.Trim();
                bll.ChangePassword(userNO, pwd, newPwd);

                // Reached only when ChangePassword returned without throwing.
                HostPage.ShowAndRedirect(this, "修改成功！去登录", "Logon.aspx");//注意：修改成功后，切换到Logon.aspx页面！
            }
            catch (Exception ex)
            {
                HostPage.Show(this, ex.Message);
            }
        }
    }
}
