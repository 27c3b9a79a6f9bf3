/*
 * Assigns projects to one user. First load lists every project as a checkbox, then ticks those the
 * user already holds, taking the user id from what q returns for "ID" (0 when it is empty). Save
 * collects the ticked project ids, hands the whole list to SaveUserProjectRights and then disables
 * the button.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using POD.Admin.App.UI;
using System.Data;
using Anole.Common;
using POD.BLL;

namespace POD.Admin.App.Base
{
    public partial class UserProject : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                this.BindCBLProject();
            }
        }

        /// <summary>
        /// 绑定渠道。
        /// </summary>
        public void BindCBLProject()
        {
            try
            {
                BaseApp bll = new BaseApp();
                DataTable dt = bll.GetProjects();
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.CBLProject.Items.Clear();
                    this.CBLProject.DataSource = dt;
                    this.CBLProject.DataTextField = "projectname";
                    this.CBLProject.DataValueField = "id";
                    this.CBLProject.DataBind();

                    // This must run after DataBind because it marks items that exist only once the
                    // list is bound, and it is skipped when no projects come back.
                    this.SetDefaultValue();//设置默认选中项目
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }

        /// <summary>
        /// 设置默认选中项目。
        /// </summary>
        private void SetDefaultValue()
        {
            BaseApp bll = new BaseApp();
            int user_ID = 0;
            if (!Utils.IsEmptyString(this.q("ID"))) user_ID = int.Parse(this.q("ID"));

            //获取账户所拥有的项目权限
            DataTable dt = bll.GetUserProjects(user_ID);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    foreach (ListItem item in this.CBLProject.Items)
                    {
                        if (dr["projectid"].ToString() == item.Value)
                        {
                            item.Selected = true;
                            // Item text is HTML. Text without "font" is wrapped in a black font
                            // tag; otherwise "red" is replaced with "Black", so "<font
                            // color='red'>A</font>" becomes "<font color='Black'>A</font>".
                            item.Text = item.Text.IndexOf("font") == -1 ? "<font color='Black'>" + item.Text + "</font>" : item.Text.Replace("red", "Black");
                        }
                    }
                }
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                int user_ID = 0;
                if (!Utils.IsEmptyString(this.q("ID"))) user_ID = int.Parse(this.q("ID"));

                List<int> lstProject = new List<int>();
                foreach (ListItem item in this.CBLProject.Items)
                {
                    // Item values come from the id column, so int.Parse expects numeric ids;
                    // otherwise it throws and the error is shown.
                    if (item.Selected) lstProject.Add(int.Parse(item.Value));
                }

                BaseApp bll = new BaseApp();
                bll.SaveUserProjectRights(user_ID, lstProject);

                // After a successful save the button stays disabled on this page.
                this.BtnSave.Enabled = false;
                this.SetMessage(this.MessageBar, "添加成功", HostPage.MessageType.Info);
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
    }
}
