/*
 * Query page for sign-in records that have already been sent to DM. The first GET sets a default
 * date window and binds the warehouse, project and POD account lists. Search and export both read
 * the same filter controls, call BaseApp.PostRecords with identical arguments and reshape the rows
 * through BaseHelper.ConvertToPostRecord. Search binds the result to GVPostRecord, where
 * RowDataBound turns status and update-type codes into coloured labels. Export writes the same
 * rows as a tab-separated .xls download.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text;
using System.Drawing;
using System.Threading;

using Anole;
using Anole.Common;
using POD.BLL;
using POD.Admin.App.UI;

namespace POD.Admin.App.Base
{
    /// <summary>
    /// 已更新签收记录查询界面
    /// </summary>
    public partial class QueryUpdatedPostRecord : POD.Admin.App.UI.HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    TxtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    TxtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
                    // Warehouses must be bound before POD accounts, because BindDDLPodUser reads
                    // DDLWarehouse.SelectedValue, which at this point is the empty value of the
                    // inserted 无 item.
                    BindDDLWarehouse();
                    BindDDLProject();
                    BindDDLPodUser();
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
                // The 无 (none) placeholder sits at index 0 with an empty value, even when no
                // warehouses were returned.
                DDLWarehouse.Items.Insert(0, new ListItem("无", ""));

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
                DDLProject.Items.Insert(0, new ListItem("无", ""));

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
                // Filters POD accounts by the currently selected warehouse; on first load that is
                // the placeholder's empty value.
                DataTable dt = app.GetPodUserByAdminID(DDLWarehouse.SelectedValue, GetCurrentID());
                if (dt != null && dt.Rows.Count > 0)
                {
                    DDLPodUser.Items.Clear();
                    DDLPodUser.DataSource = dt;
                    DDLPodUser.DataTextField = "user";
                    DDLPodUser.DataValueField = "userid";
                    DDLPodUser.DataBind();
                }
                else
                {
                    // With no matching accounts, items from an earlier binding are removed so only
                    // the placeholder remains.
                    DDLPodUser.Items.Clear();
                }
                DDLPodUser.Items.Insert(0, new ListItem("无", ""));

            }
            catch (Exception ex)
            {
                this.SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

        /// <summary>
        /// 绑定 订单记录 GridView
        /// </summary>
        public void BindGVPostRecord()
        {
            try
            {
                Thread.Sleep(500);

                string orderNo = TxtOrderNo.Text.Trim();
                string warehouseid = DDLWarehouse.SelectedValue;
                string project = DDLProject.SelectedValue;
                string loadNo = TxtLoadNo.Text.Trim();
                string podid = DDLPodUser.SelectedValue;
                string beginDate = TxtBeginDate.Value;
                string endDate = TxtEndDate.Value;
                // The status filter goes to the query as the selected value, with no translation.
                string Shipment_Status = DDLStatus.SelectedValue;

                BaseApp app = new BaseApp();
                // BtnExport_Click uses the same arguments, including the literal "1", so the
                // exported file and the grid come from the same query for the same filters.
                DataTable dt = app.PostRecords(GetCurrentID().ToString(), orderNo, warehouseid, project, loadNo, podid, Shipment_Status, "1", beginDate, endDate);
                if (dt != null && dt.Rows.Count > 0)
                {
                    MessageBar.Visible = false;
                    GVPostRecord.Visible = true;
                    // The raw table is converted before binding, and the grid columns read the
                    // converted result.
                    GVPostRecord.DataSource = BaseHelper.ConvertToPostRecord(dt);
                    GVPostRecord.DataBind();
                }
                else
                {
                    GVPostRecord.Visible = false;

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
            BindGVPostRecord();
        }

        protected void GVPostRecord_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");

                // Column 4 holds the status code. 1 becomes 已签收 (signed) in green, 2 becomes 已拒收
                // (rejected) in red, 3 becomes 部分签收 (partly signed) in orange and 4 becomes 已签到
                // (checked in) in blue. Any other text is left as it is and drawn black, and the
                // code is matched without trimming.
                switch (e.Row.Cells[4].Text)//状态
                {
                    case "1":  e.Row.Cells[4].Text = "已签收";
                        e.Row.Cells[4].ForeColor = Color.Green;
                       break; 
                    case "2": e.Row.Cells[4].Text = "已拒收";
                        e.Row.Cells[4].ForeColor = Color.Red;
                        break;
                    case "3": e.Row.Cells[4].Text = "部分签收";
                        e.Row.Cells[4].ForeColor = Color.Orange;
                        break;
                    case "4": e.Row.Cells[4].Text = "已签到";
                        e.Row.Cells[4].ForeColor = Color.Blue;
                        break;
                    default: e.Row.Cells[4].ForeColor = Color.Black;
                        break;
                }
                // Column 5 is trimmed before matching. 1 is shown as 手动更新 (manual update) in blue
                // and 2 as 自动更新 (automatic update) in orange; other values keep their text and
                // colour.
                switch (e.Row.Cells[5].Text.Trim()) //更新DM类型
                {
                    case "1": e.Row.Cells[5].Text = "手动更新";
                        e.Row.Cells[5].ForeColor = Color.Blue;
                        break;
                    case "2": e.Row.Cells[5].Text = "自动更新";
                        e.Row.Cells[5].ForeColor = Color.Orange;
                        break;
                }
                // Column 16 holds the view-POD button with a hidden field carrying the file path;
                // a missing field or an empty path replaces the cell text with a dash.
                HiddenField H_File = (HiddenField)e.Row.Cells[16].FindControl("HidPODFile");// 查看POD按钮上的行内隐藏文件路径
                if (H_File == null || Utils.IsEmptyString(H_File.Value))
                {
                    e.Row.Cells[16].Text = "-";
                    e.Row.Cells[16].Attributes.Add("onclick", "UpdateViewPic(<%# Eval('POD_File') %>,<%# Eval('ShipmentID') %>)");
                }
            }
        }

        /// <summary>
        /// Queries the records matching the current filters directly instead of reading the grid,
        /// so it works even before a search has been run.
        /// </summary>
        protected void BtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                string orderNo = TxtOrderNo.Text.Trim();
                string warehouseid = DDLWarehouse.SelectedValue;
                string project = DDLProject.SelectedValue;
                string loadNo = TxtLoadNo.Text.Trim();
                string podid = DDLPodUser.SelectedValue;
                string beginDate = TxtBeginDate.Value;
                string endDate = TxtEndDate.Value;
                string Shipment_Status = DDLStatus.SelectedValue;

                BaseApp app = new BaseApp();
                DataTable tempDt = app.PostRecords(GetCurrentID().ToString(), orderNo, warehouseid, project, loadNo, podid,
                    Shipment_Status, "1", beginDate, endDate);
                // An empty result shows the warning and writes no file.
                if (tempDt == null || tempDt.Rows.Count < 1)
                {
                    this.SetMessage(MessageBar, "没有符合条件的信息！", MessageType.Warning);
                    return;
                }

                // The file name ends in a 14-digit yyyyMMddHHmmss timestamp, so exports made in
                // different seconds get different names.
                string strExcelFileName = "已更新签收记录" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
                StringBuilder html = new StringBuilder();
                // The header row has sixteen tab-separated titles, then a trailing tab and a
                // newline. Each data row below appends sixteen fields in the same order and also
                // ends with a tab before its newline.
                html.Append("订单号\t源头单号\t仓库\t项目\t状态\t更新DM类型\t更新DM时间\t装载号\tPOD账号\t收货方\t收货人\t发车时间\t时效\t预到货时间\t签收人\t签收时间\t\n");
                DataTable dt = BaseHelper.ConvertToPostRecord(tempDt);
                foreach (DataRow row in dt.Rows)
                { //添加数据
                    html.Append(row["ShipmentID"].ToString() + "\t");
                    html.Append(row["SourceOrder"].ToString() + "\t");
                    html.Append(row["WarehouseName"].ToString() + "\t");
                    html.Append(row["ProjectName"].ToString() + "\t");

                    // Uses the same status mapping as the grid, except that unknown codes become
                    // 未知 (unknown) instead of keeping the raw value.
                    string status = row["Shipment_Status"].ToString();
                    switch (status)
                    {
                        case "1": status = "已签收"; break;
                        case "2": status = "已拒收"; break;
                        case "3": status = "部分签收"; break;
                        case "4": status = "已签到"; break;
                        default: status = "未知"; break;
                    }
                    html.Append(status + "\t");

                    string type = row["UpdateToDM"].ToString();
                    // There is no default branch, so codes other than 1 and 2 are written as they
                    // are.
                    switch (type)
                    {
                        case "1": type = "手动更新"; break;
                        case "2": type = "自动更新"; break;
                    }
                    html.Append(type + "\t");

                    html.Append(row["UpdateDMTime"].ToString() + "\t");
                    html.Append(row["Loading_No"].ToString() + "\t");
                    html.Append(row["PODUser"].ToString() + "\t");
                    html.Append(row["ShipToName"].ToString() + "\t");
                    html.Append(row["AttentionTo"].ToString() + "\t");
                    html.Append(row["Loading_Time"].ToString() + "\t");
                    html.Append(row["Delhour"].ToString() + "\t");
                    html.Append(row["Arrive_Time"].ToString() + "\t");
                    html.Append(row["Record_by"].ToString() + "\t");
                    html.Append(row["Record_Time"].ToString() + "\t\n");
                }

                HttpResponse resp = this.Page.Response;
                // The body is encoded as GB2312 so the Chinese titles and values are sent in that
                // code page. The file name is URL-encoded from UTF-8 bytes for the
                // Content-Disposition header.
                resp.Charset = "GB2312";
                resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                resp.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(strExcelFileName, System.Text.Encoding.UTF8));
                resp.Write(html.ToString());
                // Ending the response stops the page from rendering its normal markup after the
                // file content.
                resp.End();
            }
            catch (Exception ex)
            {
                this.SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

    }
}
