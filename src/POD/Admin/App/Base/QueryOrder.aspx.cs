/*
 * Searches the orders visible to the current admin and either shows them in a paged grid or
 * exports them. First load fills the warehouse, project and POD-user lists, each headed by an
 * empty "无" option. The POD-user list depends on the chosen warehouse, so it is bound after the
 * warehouse list and rebound when a warehouse is picked. Search, page changes and the hidden
 * refresh button all go through BindGVOrder, which reads every filter plus the pager's page,
 * fetches one page of rows and gives the total to ANPager. Export uses the unpaged GetOrders
 * overload and streams tab-separated text as an .xls download.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using POD.Admin.App.UI;
using System.Data;
using System.Text;
using Wuqi.Webdiyer;
using System.Drawing;

namespace POD.Admin.App.Base
{
    public partial class QueryOrder : HostPage
    {
        /// <summary>
        /// Rows per page requested from GetOrders and given to the pager's PageSize.
        /// </summary>
        private int pagesize = 20;
        /// <summary>
        /// Recomputed from ANPager.CurrentPageIndex at the start of every BindGVOrder. These fields
        /// last only for one request, so the pager, not this field, holds the page across
        /// postbacks.
        /// </summary>
        private int pageindex = 1;
        /// <summary>
        /// pagecount and counts are filled through GetOrders' out parameters. counts is the total
        /// number of matching rows across all pages and becomes ANPager.RecordCount.
        /// </summary>
        private int pagecount;
        private int counts;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Lists are bound only on the first request. On postbacks the dropdowns keep their
                // own items and selections, and rebinding here would reset the user's choices.
                if (!IsPostBack)
                {
                    BindDDLWarehouse();
                    BindDDLProject();
                    // Must run after BindDDLWarehouse, because it filters by
                    // DDLWarehouse.SelectedValue, which only exists once that list is filled.
                    BindDDLPodUser();
                }
            }
            catch (MissSessionException)
            {
                // A MissSessionException that reaches Page_Load sends the user to the session
                // warning page. Any other exception is rethrown unchanged.
                string url = Server.HtmlEncode(GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(url);
            }
            catch (System.Threading.ThreadAbortException)
            {
                //不作任何处理
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void BindDDLWarehouse()
        {
            try
            {
                POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
                DataTable dt = ba.GetUserWarehouses(GetCurrentID());

                // When the user has no warehouses, nothing is bound, but the empty option below is
                // still added.
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLWarehouse.Items.Clear();
                    this.DDLWarehouse.DataSource = dt;
                    this.DDLWarehouse.DataTextField = "warehousename";
                    this.DDLWarehouse.DataValueField = "warehouse";
                    this.DDLWarehouse.DataBind();                  
                }
                // Index 0 holds "无" with an empty value. BindGVOrder and the export pass that
                // value on unchanged as the warehouse filter when nothing is chosen.
                this.DDLWarehouse.Items.Insert(0, new ListItem("无", ""));
            }
            catch (Exception ex)
            {
                SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
        private void BindDDLProject()
        {
            try
            {
                POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
                DataTable dt = ba.GetUserProjects(GetCurrentID());               

                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLProject.Items.Clear();
                    this.DDLProject.DataSource = dt;
                    this.DDLProject.DataTextField = "projectname";
                    this.DDLProject.DataValueField = "project";
                    this.DDLProject.DataBind();              
                }
                // As with warehouses, the empty "无" option is always first, and its empty value
                // becomes the project filter.
                this.DDLProject.Items.Insert(0, new ListItem("无", ""));
            }
            catch (Exception ex)
            {
                SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
        private void BindDDLPodUser()
        {
            try
            {
                POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
                // With the empty warehouse option selected, the warehouse argument is an empty
                // string.
                DataTable dt = ba.GetPodUserByAdminID(this.DDLWarehouse.SelectedValue,GetCurrentID());

                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLPodUser.Items.Clear();
                    this.DDLPodUser.DataSource = dt;
                    this.DDLPodUser.DataTextField = "user";
                    this.DDLPodUser.DataValueField = "userid";
                    this.DDLPodUser.DataBind();
                }               
                else
                {
                    // Clearing here too stops users of a previously chosen warehouse from
                    // lingering when the new warehouse has none.
                    this.DDLPodUser.Items.Clear();              
                }
                // Inserted after binding so the empty option is always first, and it is the
                // default once the list has just been cleared.
                this.DDLPodUser.Items.Insert(0, new ListItem("无", ""));
            }
            catch (Exception ex)
            {
                SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
        public void BindGVOrder()
        {
            try
            {
                // Every grid bind, including page changes and refreshes, waits 500 ms before
                // querying.
                System.Threading.Thread.Sleep(500);
                this.pageindex = this.ANPager.CurrentPageIndex;
                // A page index of 0 or below is treated as page 1.
                if (this.pageindex <= 0)
                    this.pageindex = 1;

                // Filters are read from the controls on every bind. Paging therefore uses whatever
                // the form holds now, not necessarily the values of the last search.
                string orderno = this.TxtOrderNo.Text.Trim();
                string warehouse = this.DDLWarehouse.SelectedValue;
                string project = this.DDLProject.SelectedValue;
                string userid = this.DDLPodUser.SelectedValue;
                // The dates go to GetOrders as the raw text of the inputs; nothing here parses or
                // checks them.
                string begindate = this.TxtBeginDate.Value;
                string enddate = this.TxtEndDate.Value;
                string status = this.DDLStatus.SelectedValue;

                POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
                // The trailing out arguments overwrite pagecount and counts on every call.
                DataTable dt = ba.GetOrders(GetCurrentID(),orderno, warehouse, project, userid,status, begindate, enddate, this.pagesize, this.pageindex, out this.pagecount,out this.counts);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // A successful bind hides any earlier warning or error left in MessageBar.
                    MessageBar.Visible = false;
                    this.GVOrderInfo.Visible = true;
                    this.ANPager.Visible = true;                        
                    this.GVOrderInfo.DataSource = dt;
                    this.GVOrderInfo.DataBind();                        
                    // The pager needs PageSize and RecordCount to compute its page links.
                    this.ANPager.PageSize = this.pagesize;                         
                    // For example, 45 matches at 20 per page give the pager 3 pages.
                    this.ANPager.RecordCount = this.counts;             
                }
                else
                {
                    // With no rows, both the grid and the pager are hidden, so no page from an
                    // earlier search stays on screen.
                    this.GVOrderInfo.Visible = false;
                    this.ANPager.Visible = false;
                    SetMessage(MessageBar, "没有符合条件的信息！", HostPage.MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // A new search restarts at page 1. Keeping the old index could ask for a page beyond
            // the new, smaller result.
            this.ANPager.CurrentPageIndex = 1;
            BindGVOrder();
        }

        protected void GVOrderInfo_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are decorated; header and footer rows pass through untouched.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                for (int i = 0; i <= this.GVOrderInfo.Rows.Count; i++)
                {
                    if (e.Row.RowType == DataControlRowType.DataRow)
                    {
                        //鼠标经过时，行背景色变
                        e.Row.Attributes.Add("onmouseout", "remove_color(this)");
                        e.Row.Attributes.Add("onclick", "click_color(this);");
                    }
                }

                //订单状态格式化为文字
                string status = e.Row.Cells[6].Text;
                // Cell 6 holds the status code as text. Cell 1 is blanked for every status except
                // "0", so only unsigned orders keep cell 1's content. Both indexes follow the
                // grid's column order, so reordering columns breaks this mapping.
                switch (status)
                {
                    // Codes map to: 0 unsigned (gray), 1 signed (green), 2 rejected (red), 3
                    // partly signed (orange), 4 checked in (blue), anything else unknown (black).
                    case "0":
                        e.Row.Cells[6].Text = "未签收";
                        e.Row.Cells[6].ForeColor = Color.Gray;                        
                        break;
                    case "1":
                        e.Row.Cells[6].Text = "已签收";
                        e.Row.Cells[6].ForeColor = Color.Green;
                        e.Row.Cells[1].Text = "";
                        break;
                    case "2":
                        e.Row.Cells[6].Text = "已拒收";
                        e.Row.Cells[6].ForeColor = Color.Red;
                        e.Row.Cells[1].Text = "";
                        break;
                    case "3":
                        e.Row.Cells[6].Text = "部分签收";
                        e.Row.Cells[6].ForeColor = Color.Orange;
                        e.Row.Cells[1].Text = "";
                        break;
                    case "4":
                        e.Row.Cells[6].Text = "已签到";
                        e.Row.Cells[6].ForeColor = Color.Blue;
                        e.Row.Cells[1].Text = "";                        
                        break;
                    default:
                        e.Row.Cells[6].Text = "未知";
                        e.Row.Cells[6].ForeColor = Color.Black;
                        e.Row.Cells[1].Text = "";        
                        break;
                }
            }
        }

        protected void ANPager_PageChanging(Object src, PageChangingEventArgs e)
        {
            // The page must be stored on the pager before binding, because BindGVOrder reads the
            // page number from ANPager.
            ANPager.CurrentPageIndex = e.NewPageIndex;
            BindGVOrder();
        }

        protected void DDLWarehouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking the empty "无" warehouse leaves the POD-user list as it was; only a real
            // warehouse rebinds it.
            if (!Anole.Common.Utils.IsEmptyString(this.DDLWarehouse.SelectedValue))
                BindDDLPodUser();
        }

        protected void HidBtnRefresh_Click(object sender, EventArgs e)
        {
            // Rebinds at the pager's current page, using the filters now on the form.
            BindGVOrder();
        }

        protected void BtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                string orderno = this.TxtOrderNo.Text.Trim();
                string warehouse = this.DDLWarehouse.SelectedValue;
                string project = this.DDLProject.SelectedValue;
                string userid = this.DDLPodUser.SelectedValue;
                string begindate = this.TxtBeginDate.Value;
                string enddate = this.TxtEndDate.Value;
                string status = this.DDLStatus.SelectedValue;

                POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
                // Uses the overload without paging arguments, so the export holds every matching
                // row, not just the page on screen.
                DataTable dt = ba.GetOrders(GetCurrentID(),orderno, warehouse, project, userid, status, begindate, enddate);

                if (dt == null || dt.Rows.Count < 1)
                {
                    SetMessage(MessageBar,"没有符合条件的信息！",HostPage.MessageType.Warning);
                    return;
                }

                        // The name is 订单信息 plus a 14-digit yyyyMMddHHmmss timestamp and .xls,
                        // though the body is plain tab-separated text.
                        string strFileName = "订单信息" + DateTime.Now.ToString("yyyyMMddHHmmss")+".xls";
                        StringBuilder content = new StringBuilder();
                        // The header has 15 columns, each followed by a tab, and the line ends
                        // with "\t\n". Each row below appends its 15 values in exactly this order
                        // and ends the same way, so a column added on one side must be added on
                        // the other.
                        content.Append("订单号\t源头单号\t仓库\t项目\t状态\t更新时间\t收货方\t收货人\t收货人电话\t装载时间\t发车时间\t订单时效\t预到货时间\tPOD账号\t装载车辆\t\n");
                        foreach (DataRow row in dt.Rows)
                        {
                            content.Append("'" + row["ShipmentID"].ToString() + "\t");
                            content.Append(row["SourceOrder"].ToString() + "\t");
                            content.Append(row["WarehouseName"].ToString() + "\t");
                            content.Append(row["ProjectName"].ToString() + "\t");

                            // This is the same code-to-text mapping as GVOrderInfo_RowDataBound,
                            // and the two must stay in step.
                            switch (row["Shipment_Status"].ToString())
                            {
                                case "0":
                                    content.Append("未签收\t");
                                    break;
                                case "1":
                                    content.Append("已签收\t");
                                    break;
                                case "2":
                                    content.Append("已拒收\t");
                                    break;
                                case "3":
                                    content.Append("部分签收\t");
                                    break;
                                case "4":
                                    content.Append("已签到\t");
                                    break;
                                default:
                                    content.Append("未知\t");
                                    break;
                            }

                            // An empty timestamp still emits a tab so later columns stay aligned.
                            // A non-empty value DateTime.Parse cannot read throws, and the whole
                            // export ends in the error message instead.
                            if (!Anole.Common.Utils.IsEmptyString(row["Modify_Time"].ToString()))
                            {
                                content.Append(DateTime.Parse(row["Modify_Time"].ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "\t");
                            }
                            else
                            {
                                content.Append("\t");
                            }
                            content.Append(row["ShipToName"].ToString() + "\t");
                            content.Append(row["AttentionTo"].ToString() + "\t");
                            content.Append(row["AttentionTo_Phone"].ToString() + "\t");

                            if (!Anole.Common.Utils.IsEmptyString(row["Create_Time"].ToString()))
                            {
                                // Unlike Modify_Time, which keeps seconds, this and the following
                                // times are written to the minute.
                                content.Append(DateTime.Parse(row["Create_Time"].ToString()).ToString("yyyy-MM-dd HH:mm") + "\t");
                            }
                            else
                            {
                                content.Append("\t");
                            }
                            if (!Anole.Common.Utils.IsEmptyString(row["Loading_Time"].ToString()))
                            {
                                content.Append(DateTime.Parse(row["Loading_Time"].ToString()).ToString("yyyy-MM-dd HH:mm") + "\t");
                            }
                            else
                            {
                                content.Append("\t");
                            }
                            // DelHour is written as stored, without formatting.
                            content.Append(row["DelHour"].ToString() + "\t");
                            if (!Anole.Common.Utils.IsEmptyString(row["Arrive_Time"].ToString()))
                            {
                                content.Append(DateTime.Parse(row["Arrive_Time"].ToString()).ToString("yyyy-MM-dd HH:mm") + "\t");
                            }
                            else
                            {
                                content.Append("\t");
                            }
                            content.Append(row["PODUser"].ToString() + "\t");
                            content.Append(row["licensenum"].ToString() + "\t\n");
                        }
                        HttpResponse rp = this.Page.Response;
                        // The body is encoded as GB2312, so the Chinese header and status texts
                        // use that code page. The file name in Content-Disposition is separately
                        // URL-encoded from UTF-8.
                        rp.Charset = "GB2312";
                        rp.ContentEncoding = Encoding.GetEncoding("GB2312");
                        rp.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(strFileName, System.Text.Encoding.UTF8));
                        rp.Write(content.ToString());
                        // Ending the response after the write keeps page markup from being
                        // appended to the downloaded text.
                        rp.End();
                    

            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }

    }
}
