/*
 * Admin user list with search and paging. On first load, an admin gets the warehouse filter filled
 * and the first page bound. BindGVUser is the one routine that reads the filters and the pager's
 * current page, fetches one page from BaseApp and rebinds the grid. Search, page changes and
 * removal each adjust state and then call it again. Errors go to the message bar, and a lost
 * session redirects to the warning page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using Anole.Common;
using POD.Model;
using POD.BLL;
using POD.Admin.App.UI;
using System.Threading;

namespace POD.Admin.App.Base
{
    public partial class UserManage : HostPage
    {
        /// <summary>
        /// Rows per page; it is also pushed to the pager on each bind so the pager's page links
        /// match the query.
        /// </summary>
        readonly int pagesize = 20;
        /// <summary>
        /// Set through the out parameters of GetUserInfos: total pages and total matching rows, the
        /// latter becoming the pager's RecordCount.
        /// </summary>
        int pagecount = 0;
        int counts = 0;
        /// <summary>
        /// The 1-based page to fetch, reread from the pager on every bind.
        /// </summary>
        int pageindex = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsPostBack)
                {
                    //只有管理员拥有权限查看
                    if (HostPage.GetCurrentUserRole() == "Admin")
                    {
                        //初始默认数据
                        this.BindDDLWarehouse();
                        BindGVUser();
                    }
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

        /// <summary>
        /// 绑定所属仓库数据。
        /// </summary>
        private void BindDDLWarehouse()
        {
            try
            {
                BaseApp bll = new BaseApp();
                DataTable dt = bll.GetUserBelongWarehouses();
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLWarehouse.Items.Clear();
                    this.DDLWarehouse.DataSource = dt;
                    this.DDLWarehouse.DataTextField = "warehousename";
                    this.DDLWarehouse.DataValueField = "warehouse";
                    this.DDLWarehouse.DataBind();
                }
                // The empty item is added even when no warehouses come back, so index 0 always
                // holds an empty value, and that value is the warehouse passed to the first
                // search.
                this.DDLWarehouse.Items.Insert(0, new ListItem("", ""));
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }

        }

        #region GridView用户现实
        public void BindGVUser()
        {
            try
            {
                System.Threading.Thread.Sleep(500);
                pageindex = this.ANPager.CurrentPageIndex;
                // A pager index of zero or below is treated as page 1.
                if (pageindex <= 0) pageindex = 1;
                string userNO = this.TxtUserID.Text.Trim();
                string userType = this.DDLUserType.SelectedValue;
                string warehouse = this.DDLWarehouse.SelectedValue;
                BaseApp bll = new BaseApp();
                // Fetches one page and fills pagecount and counts. For example, with 45 matches at
                // 20 per page the pager shows three pages, and the last one holds 5 rows.
                DataTable dt = bll.GetUserInfos(userNO, userType, warehouse, pagesize, pageindex, out pagecount, out counts);

                if (dt != null && dt.Rows.Count > 0)
                {
                    this.MessageBar.Visible = false;
                    this.GVUser.Visible = true;
                    this.GVUser.DataSource = BaseHelper.ConvertToUsers(dt);
                    this.GVUser.DataBind();
                    // Pager size and total change only when rows come back, so an empty result
                    // keeps the previous pager values.
                    this.ANPager.PageSize = pagesize;
                    this.ANPager.RecordCount = counts;
                }
                else
                {
                    this.GVUser.Visible = false;
                    this.SetMessage(this.MessageBar, "没有符合条件的信息！", HostPage.MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }

        protected void GVUser_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");
                // Cells are read by position, so reordering the grid's columns changes what these
                // checks see. Column 3's status text picks green or red, and a matching user-type
                // text in column 2 empties column 9.
                if (e.Row.Cells[3].Text.Trim() == "已激活")
                    e.Row.Cells[3].ForeColor = Color.Green;
                else
                    e.Row.Cells[3].ForeColor = Color.Red;

                if (e.Row.Cells[2].Text.Trim().ToUpper() == "POD用户")
                    e.Row.Cells[9].Text = "";
            }
        }

        #endregion

        protected void HidBtnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                int user_id = 0;
                // An empty hidden field leaves user_id at 0, which still goes to RemoveUser.
                // Non-numeric text makes int.Parse throw, and the outer handler shows that error.
                if (!Utils.IsEmptyString(this.HidUserID.Value)) user_id = int.Parse(this.HidUserID.Value);

                try
                {
                    // The role is checked again on the server here, since the first-load check
                    // only controls what gets bound.
                    if (HostPage.GetCurrentUserRole() != "Admin")
                        throw new Exception("只有管理员才能删除用户！");
                    BaseApp bll = new BaseApp();
                    bll.RemoveUser(user_id);

                    // BindGVUser hides the message bar when rows remain, so the success message is
                    // set after the rebind.
                    this.BindGVUser();
                    this.SetMessage(this.MessageBar, "删除成功！", HostPage.MessageType.Info);
                }
                catch (Exception ex)
                {
                    this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }

        protected void ANPager_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
        {
            // The index is stored before rebinding because BindGVUser reads the page from the
            // pager, not from the event args.
            this.ANPager.CurrentPageIndex = e.NewPageIndex;
            this.BindGVUser();
        }

        #region 搜索按钮
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Restarting at page 1 keeps a narrower filter from asking for a page beyond its end.
            this.ANPager.CurrentPageIndex = 1;
            this.BindGVUser();
        }
        #endregion

    }
}
