/*
 * Search page that lists DM orders still waiting to be loaded. The user filters by warehouse,
 * project, order number, ship-to address, contact and date range. The first GET binds the three
 * drop-downs from the current admin's rights, stores the user ID in a hidden field, hides the
 * result table and sets a default date window. Later postbacks from the search button or the
 * hidden refresh button both run BindGVOrder, which reads the current filter controls and either
 * rebinds the grid or shows a warning.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Anole.Common;
using POD.BLL;
using POD.Model;
using POD.Admin.App.UI;
using System.Threading;

namespace POD.Admin.App.Base
{
    /// <summary>
    /// 装载管理入口：从DM系统获取等待装载的订单信息
    /// </summary>
    public partial class OrderLoad : POD.Admin.App.UI.HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    BindDDLWarehouse();
                    BindDDLProject();
                    BindDDLPodUser();
                    HidCurrentUser.Value = GetCurrentUserID();
                    // The order table stays hidden until a search returns rows.
                    Tab_Orders.Visible = false;
                    // The default window runs from yesterday through today, as yyyy-MM-dd strings
                    // that BindGVOrder passes to the query unchanged.
                    TxtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    TxtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
                }
            }
            catch (MissSessionException)
            {
                // A lost session sends the user to the session warning page under the site root.
                string location = Server.HtmlEncode(GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(location);
            }

            catch (ThreadAbortException) { }

            catch (Exception)
            {
                // Rethrows unchanged, so the original stack trace is kept.
                throw;
            }
        }

        /// <summary>
        /// 绑定仓库
        /// </summary>
        private void BindDDLWarehouse()
        {
            try
            {
                BaseApp app = new BaseApp();
                DataTable dt = app.GetUserWarehouses(GetCurrentID());
                if (dt != null && dt.Rows.Count > 0)
                {
                    DDLWarehouse.Items.Clear();
                    DDLWarehouse.DataSource = dt;
                    DDLWarehouse.DataTextField = "warehousename";
                    DDLWarehouse.DataValueField = "warehouse";
                    DDLWarehouse.DataBind();
                }
                // The empty item is inserted at index 0 whether or not rows were bound, so the
                // list keeps a blank choice whose empty value is what reaches the order query.
                DDLWarehouse.Items.Insert(0, new ListItem("", ""));
                
            }
            catch (Exception ex)
            {
                this.SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

        /// <summary>
        /// 绑定项目
        /// </summary>
        private void BindDDLProject()
        {
            try
            {
                BaseApp app = new BaseApp();
                DataTable dt = app.GetUserProjects(GetCurrentID());
                if (dt != null && dt.Rows.Count > 0)
                {
                    DDLProject.Items.Clear();
                    DDLProject.DataSource = dt;
                    DDLProject.DataTextField = "projectname";
                    DDLProject.DataValueField = "project";
                    DDLProject.DataBind();
                }
                DDLProject.Items.Insert(0, new ListItem("", ""));  

            }
            catch (Exception ex)
            {
                this.SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

        /// <summary>
        /// 绑定POD账号
        /// </summary>
        private void BindDDLPodUser()
        {
            try
            {
                BaseApp app = new BaseApp();
                // Passes an empty string as the first argument instead of a selected warehouse.
                DataTable dt = app.GetPodUserByAdminID(string.Empty, GetCurrentID());
                if (dt != null && dt.Rows.Count > 0)
                {
                    DDLPodUser.Items.Clear();
                    DDLPodUser.DataSource = dt;
                    DDLPodUser.DataTextField = "user";
                    DDLPodUser.DataValueField = "userid";
                    DDLPodUser.DataBind();
                }
                DDLPodUser.Items.Insert(0, new ListItem("---请选择---", ""));   

            }
            catch (Exception ex)
            {
                this.SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

       
        /// <summary>
        /// 绑定 订单 GridView
        /// </summary>
        public void BindGVOrder()
        {
            try
            {
                Thread.Sleep(500);
                // Clears the stored selection string before the grid is replaced, so it is not
                // carried over to the new rows.
                HidSelectIDStr.Value = string.Empty;  
                string warehouseid = DDLWarehouse.SelectedValue;
                string project = DDLProject.SelectedValue;
                string orderNo = TxtOrderNo.Text.Trim();
                string shipToAddress = TxtShipToAddress.Text.Trim();
                string shipToAttentionto = TxtShipToAttentionto.Text.Trim();
                string beginDate = TxtBeginDate.Value;
                string endDate = TxtEndDate.Value;

                BaseApp app = new BaseApp();
                // The admin ID goes as a string along with the raw filter values; empty text boxes
                // and blank drop-down items reach the query as empty strings.
                DataTable dt = app.GetNeedLoadDMOrders(GetCurrentID().ToString(), warehouseid, project, orderNo, shipToAddress, shipToAttentionto,
                    beginDate, endDate);
                if (dt != null && dt.Rows.Count > 0)
                {
                    Tab_Orders.Visible = true;
                    MessageBar.Visible = false;
                    GVOrders.Visible = true;
                    GVOrders.DataSource = dt;
                    GVOrders.DataBind();
                }
                else
                {
                    Tab_Orders.Visible = false;
                    GVOrders.Visible = false;

                    // With no rows, both the table and the grid are hidden and the warning appears
                    // in the message bar.
                    this.SetMessage(MessageBar, "没有符合条件的信息！", MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            BindGVOrder();
        }

        protected void GVOrders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Hover highlighting is skipped for rows whose client-side selected flag is set,
                // so a selected row keeps its own colour.
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");
            }
        }

        protected void HidBtnRefresh_Click(object sender, EventArgs e)
        {
            // Repeats the search with whatever filters are currently entered, giving a postback
            // path other than the visible search button.
            BindGVOrder();
        }
    }
}
