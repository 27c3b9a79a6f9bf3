/*
 * Add/edit form for one user, driven by what q returns for "Mode" (ADD or EDIT, compared in upper
 * case) and, in edit mode, for "ID". First load sets the title and password rows by mode and, when
 * editing, fills the controls from the stored user. Save builds a UserInfo from the controls and
 * passes it, with the current role, to AddUser or EditUser. It then shows a message and returns to
 * the user list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using POD.BLL;
using POD.Model;
using POD.Admin.App.UI;

namespace POD.Admin.App.Base
{
    public partial class UserPopup : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsPostBack)
                {
                    // The OP role has the TD_Admin cell hidden; every other role keeps it.
                    if (HostPage.GetCurrentUserRole() == "OP")
                    {
                        this.TD_Admin.Visible = false;
                    }
                    this.SetPageloadDataBind();
                }
            }
            catch (MissSessionException)
            {
                string toLogonURL = HttpUtility.HtmlEncode(HostPage.GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(toLogonURL);
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception)
            {
                throw;
            }
        }

        #region 私有方法：初始数据
        private void SetPageloadDataBind()
        {
            var bll = new BaseApp();
            // Any mode other than ADD or EDIT sets nothing here, so the heading falls back to the
            // title from the markup.
            if (this.q("Mode").ToUpper() == "ADD")
            {
                this.Head1.Title = "新增用户信息";
                this.tr_pwd.Visible = true;
                this.tr_pwd_tip.Visible = true;
            }
            else if (this.q("Mode").ToUpper() == "EDIT")
            {
                this.Head1.Title = "编辑用户信息";
                // When editing, the role list starts disabled and the password rows are hidden.
                this.DDLRole.Enabled = false;
                this.tr_pwd.Visible = false;
                this.tr_pwd_tip.Visible = false;

                // int.Parse throws on a missing or non-numeric ID, and Page_Load rethrows that
                // exception.
                int user_ID = int.Parse(this.q("ID"));
                UserInfo user = bll.GetUser(user_ID);
                if (user != null)
                {
                    this.TxtUserID.Text = user.UserID;
                    this.TxtUserName.Text = user.UserName;

                    // Each stored Status, Role and UserType must match an item value in its list,
                    // because FindByValue otherwise returns null and setting Selected on it
                    // throws.
                    this.RBLStatus.Items.FindByValue(user.Status).Selected = true;
                    this.DDLRole.Items.FindByValue(user.Role).Selected = true;
                    this.DDLUserType.Items.FindByValue(user.UserType).Selected = true;
                    this.TxtRemark.Text = user.Remark;
                }
            }
            // Copies the title chosen above into the visible heading, so it must run after the
            // mode branches.
            this.LabTitle.Text = this.Head1.Title;
        }
        #endregion

        #region 私有方法：获得用户信息
        /// <summary>
        /// In edit mode, builds the object from the stored user so that fields the form lacks, such
        /// as the password, are kept; in add mode, it starts empty with the typed password. If
        /// GetUser returns null, the assignments below throw and BtnSave_Click shows the error.
        /// </summary>
        private UserInfo GetUserInfo()
        {
            UserInfo userInfo = new UserInfo();
            if (this.q("Mode").ToUpper() == "EDIT")
            {
                int user_ID = int.Parse(this.q("ID"));
                BaseApp bll = new BaseApp();
                userInfo = bll.GetUser(user_ID);
            }
            else if (this.q("Mode").ToUpper() == "ADD")
            {
                userInfo.Pwd = this.TxtPWD.Text.Trim();
            }
            userInfo.UserID = this.TxtUserID.Text.Trim();
            userInfo.UserName = this.TxtUserName.Text.Trim();
            userInfo.Status = this.RBLStatus.SelectedValue;
            userInfo.UserType = this.DDLUserType.SelectedValue;
            userInfo.Role = this.DDLRole.SelectedValue;
            userInfo.Remark = this.TxtRemark.Text.Trim();
            // CreateUser and CreateTime are overwritten on every save, edits included, with the
            // current user and the current time.
            userInfo.CreateUser = HostPage.GetCurrentUserID();
            userInfo.CreateTime = DateTime.Now;

            return userInfo;
        }
        #endregion

        #region 保存数据

        /// <summary>
        /// 保存数据
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            var bll = new BaseApp();

            try
            {
                string successMsg = string.Empty;

                UserInfo userInfo = this.GetUserInfo();
                if (this.q("Mode").ToUpper() == "ADD")
                {
                    bll.AddUser(userInfo, HostPage.GetCurrentUserRole());
                    successMsg = "添加成功";
                }
                else if (this.q("Mode").ToUpper() == "EDIT")
                {
                    bll.EditUser(userInfo, HostPage.GetCurrentUserRole());
                    successMsg = "编辑成功";
                }
                // The redirect runs only when the add or edit call did not throw. If the mode is
                // neither, successMsg stays empty and the redirect still happens.
                string redirectURL = HostPage.GetRootPath() + "/App/Base/UserManage.aspx";
                HostPage.ShowAndRedirect(this, successMsg, redirectURL);

            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
        #endregion

        /// <summary>
        /// 用户类型索引更改，设置角色下拉选择是否可用。
        /// </summary>
        protected void DDLUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string userType = this.DDLUserType.SelectedValue;
                // Type "0" enables the role list and "1" disables it; any other value leaves its
                // state unchanged. Choosing "0" re-enables the list even in edit mode, where first
                // load disabled it.
                switch (userType.Trim())
                {
                    case "0":
                        this.DDLRole.Enabled = true;
                        break;
                    case "1":
                        this.DDLRole.Enabled = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }

        protected void BtnGeneratePWD_Click(object sender, EventArgs e)
        {
            try
            {
                BaseApp bll = new BaseApp();
                // This only fills the text box; the value is saved by BtnSave_Click, and only in
                // add mode, where GetUserInfo reads TxtPWD.
                this.TxtPWD.Text = bll.GeneratePWD();
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
    }
}
