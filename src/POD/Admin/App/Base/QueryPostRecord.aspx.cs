/*
 * Search page for shipment sign-off records within the user's warehouses and projects. The first
 * load sets a date range from yesterday to today and fills the warehouse, project and POD user
 * lists. BindGVPostRecord reads every filter, queries BaseApp.PostRecords, reshapes the rows with
 * BaseHelper.ConvertToPostRecord and binds the grid. The search, refresh and reject handlers
 * rebind through it. BtnExport_Click runs the same query and streams the rows as a tab-separated
 * download.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Anole.Common;
using Brettle.Web.NeatUpload;
using POD.Admin.App.UI;
using POD.BLL;
using POD.Model;

namespace POD.Admin.App.Base
{
    public partial class QueryPostRecord : HostPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsPostBack)
                {
                    // The results table stays hidden until a search returns rows.
                    this.Tab_Records.Visible = false;

                    this.TxtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    this.TxtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");

                    // The warehouse list is bound first because BindDDLPodUser filters users by
                    // DDLWarehouse.SelectedValue.
                    BindDDLWarehouse();
                    BindDDLProject();
                    BindDDLPodUser();
                }
            }
            catch (MissSessionException)
            {
                // A lost session sends the browser to the session warning page under the
                // application root.
                string strJumpto = Server.HtmlEncode(HostPage.GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(strJumpto);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Fills DDLWarehouse with the current user's warehouses, shown by name and keyed by code,
        /// and then puts a "none" entry with an empty value at the top. Errors show on MessageBar
        /// instead of stopping the page.
        /// </summary>
        private void BindDDLWarehouse()
        {
            try
            {
                BaseApp oBaseApp = new BaseApp();
                DataTable dt = oBaseApp.GetUserWarehouses(HostPage.GetCurrentID());
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLWarehouse.Items.Clear();
                    this.DDLWarehouse.DataSource = dt;
                    this.DDLWarehouse.DataTextField = "warehousename";
                    this.DDLWarehouse.DataValueField = "warehouse";
                    this.DDLWarehouse.DataBind();
                }

                // Inserted even when no warehouses come back, so the list always has at least this
                // entry.
                this.DDLWarehouse.Items.Insert(0, new ListItem("无", ""));
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, MessageType.Error);
            }
        }

        private void BindDDLProject()
        {
            try
            {
                BaseApp oBaseApp = new BaseApp();
                DataTable dt = oBaseApp.GetUserProjects(HostPage.GetCurrentID());
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLProject.Items.Clear();
                    this.DDLProject.DataSource = dt;
                    this.DDLProject.DataTextField = "projectname";
                    this.DDLProject.DataValueField = "project";
                    this.DDLProject.DataBind();
                }

                this.DDLProject.Items.Insert(0, new ListItem("无", ""));
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, MessageType.Error);
            }
        }


        /// <summary>
        /// Fills DDLPodUser with the POD accounts visible to the current admin for the selected
        /// warehouse, topped by a "none" entry with an empty value.
        /// </summary>
        private void BindDDLPodUser()
        {
            try
            {
                BaseApp oBaseApp = new BaseApp();
                DataTable dt = oBaseApp.GetPodUserByAdminID(DDLWarehouse.SelectedValue, HostPage.GetCurrentID());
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
                    // Clearing on an empty result keeps a later call from leaving users of a
                    // previous warehouse in the list.
                    this.DDLPodUser.Items.Clear();
                }

                this.DDLPodUser.Items.Insert(0, new ListItem("无", ""));
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, MessageType.Error);
            }
        }


        /// <summary>
        /// Runs the record search with the current filter values and either shows the grid or a "no
        /// matching information" warning. It is public and is called by the search, refresh and
        /// reject handlers.
        /// </summary>
        public void BindGVPostRecord()
        {
            try
            {
                // Every search, refresh and reject waits half a second here before querying.
                Thread.Sleep(500);

                // Any IDs stored in HidSelectIDStr are cleared on each new search.
                this.HidSelectIDStr.Value = string.Empty;

                string strOrderNo = this.TxtOrderNo.Text.Trim();
                string strWH = this.DDLWarehouse.SelectedValue;
                string strPJ = this.DDLProject.SelectedValue;
                string strLoadNo = this.TxtLoadNo.Text.Trim();
                string strPodUser = this.DDLPodUser.SelectedValue;
                string strBeginDate = this.TxtBeginDate.Value;
                string strEndDate = this.TxtEndDate.Value;
                string strStatus = this.DDLStatus.SelectedValue;

                BaseApp oBaseApp = new BaseApp();
                // The current user's ID is passed as a string, along with a fixed "0" argument, to
                // PostRecords; BtnExport_Click repeats the same call so the export matches the
                // grid.
                DataTable dt = oBaseApp.PostRecords(HostPage.GetCurrentID().ToString(), strOrderNo, strWH, strPJ, strLoadNo, strPodUser, strStatus, "0", strBeginDate, strEndDate);
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.MessageBar.Visible = false;
                    this.Tab_Records.Visible = true;
                    this.GVPostRecord.Visible = true;
                    // The grid binds to the converted table rather than the raw query result; the
                    // export reads its column names, such as ShipmentID and Record_Time, from that
                    // converted table.
                    this.GVPostRecord.DataSource = BaseHelper.ConvertToPostRecord(dt);
                    this.GVPostRecord.DataBind();
                }
                else
                {
                    // An empty or null result hides both the table and the grid, so rows from an
                    // earlier search are not left on screen.
                    this.Tab_Records.Visible = false;
                    this.GVPostRecord.Visible = false;
                    this.SetMessage(MessageBar, "没有符合条件的信息！", MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, MessageType.Error);
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            BindGVPostRecord();
        }

        /// <summary>
        /// Adds hover shading to each data row, replaces the status codes in cell 7 with coloured
        /// labels, puts "-" in the file cells whose hidden value is missing, and marks cell 16 red
        /// when its time is later than cell 14.
        /// </summary>
        protected void GVPostRecord_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");

                // Codes 1 to 4 map to signed, rejected, partially signed and checked in. Any other
                // value keeps its text and turns black.
                switch (e.Row.Cells[7].Text)
                {
                    case "1":
                        e.Row.Cells[7].Text = "已签收";
                        e.Row.Cells[7].ForeColor = Color.Green;
                        break;
                    case "2":
                        e.Row.Cells[7].Text = "已拒收";
                        e.Row.Cells[7].ForeColor = Color.Red;
                        break;
                    case "3":
                        e.Row.Cells[7].Text = "部分签收";
                        e.Row.Cells[7].ForeColor = Color.Orange;
                        break;
                    case "4":
                        e.Row.Cells[7].Text = "已签到";
                        e.Row.Cells[7].ForeColor = Color.Blue;
                        break;
                    default:
                        e.Row.Cells[7].ForeColor = Color.Black;
                        break;
                }

                // Setting Text replaces the cell's contents with "-" when there is no POD file
                // value to show.
                HiddenField oHidden = e.Row.Cells[17].FindControl("HidPODFile") as HiddenField;
                if (oHidden == null || Utils.IsEmptyString(oHidden.Value))
                {
                    e.Row.Cells[17].Text = "-";
                }

                oHidden = e.Row.Cells[19].FindControl("HidSignFile") as HiddenField;
                if (oHidden == null || Utils.IsEmptyString(oHidden.Value))
                {
                    e.Row.Cells[19].Text = "-";
                }

                // GridView renders empty values as "&nbsp;", so that entity is stripped before the
                // emptiness test; the times are compared only when both cells hold text.
                if (!Utils.IsEmptyString(e.Row.Cells[14].Text.Trim().Replace("&nbsp;", "")) && !Utils.IsEmptyString(e.Row.Cells[16].Text.Trim().Replace("&nbsp;", "")))
                {
                    // Text that DateTime.Parse cannot read throws out of this handler, since
                    // nothing here catches it.
                    DateTime dRecordT = DateTime.Parse(e.Row.Cells[14].Text.Trim());
                    DateTime dArriveT = DateTime.Parse(e.Row.Cells[16].Text.Trim());
                    if (dArriveT > dRecordT)
                    {
                        e.Row.Cells[16].ForeColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Rejects the shipment whose ID is held in HidShipmentID, then re-runs the search so the
        /// grid shows the change.
        /// </summary>
        protected void HidBtnReject_Click(object sender, EventArgs e)
        {
            try
            {
                string strShipID = this.HidShipmentID.Value;

                BaseApp oBaseApp = new BaseApp();
                oBaseApp.Reject(strShipID);

                // BindGVPostRecord hides MessageBar when rows are found, so the success message is
                // set after the rebind.
                BindGVPostRecord();
                SetMessage(this.MessageBar, "操作成功！", MessageType.Info);
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, MessageType.Error);
            }
        }

        protected void HidBtnRefresh_Click(object sender, EventArgs e)
        {
            BindGVPostRecord();
        }

        /// <summary>
        /// Exports the filtered records as a tab-separated text download named with an .xls
        /// extension. There is one header line of 16 labels, then one line per converted row with
        /// the same 16 fields, each followed by a tab. A tab or newline inside a value shifts the
        /// columns of that line.
        /// </summary>
        protected void BtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.HidSelectIDStr.Value = string.Empty;

                string strOrderNo = this.TxtOrderNo.Text.Trim();
                string strWH = this.DDLWarehouse.SelectedValue;
                string strPJ = this.DDLProject.SelectedValue;
                string strLoadNo = this.TxtLoadNo.Text.Trim();
                string strPodUser = this.DDLPodUser.SelectedValue;
                string strBeginDate = this.TxtBeginDate.Value;
                string strEndDate = this.TxtEndDate.Value;
                string strStatus = this.DDLStatus.SelectedValue;

                BaseApp oBaseApp = new BaseApp();
                DataTable dt = oBaseApp.PostRecords(HostPage.GetCurrentID().ToString(), strOrderNo, strWH, strPJ, strLoadNo, strPodUser, strStatus, "0", strBeginDate, strEndDate);
                if (dt == null || dt.Rows.Count < 1)
                {
                    this.SetMessage(this.MessageBar, "没有符合条件的信息！", MessageType.Warning);
                    return;
                }

                // Example name: the Chinese title followed by a 14-digit timestamp and ".xls".
                string fileName = "未更新签收记录" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
                // 因为要返回一个文件而不仅仅是文本，所以我们需要建立一个字符缓冲区，
                // 用于临时存放用于返回的文件。
                StringBuilder HtmlBuilder = new StringBuilder();
                // 建立标题行
                HtmlBuilder.Append("订单号" + "\t");
                HtmlBuilder.Append("源头单号" + "\t");
                HtmlBuilder.Append("仓库" + "\t");
                HtmlBuilder.Append("项目" + "\t");
                HtmlBuilder.Append("装载号" + "\t");
                HtmlBuilder.Append("POD账号" + "\t");
                HtmlBuilder.Append("状态" + "\t");
                HtmlBuilder.Append("收货方" + "\t");
                HtmlBuilder.Append("收货地址" + "\t");
                HtmlBuilder.Append("收货人" + "\t");
                HtmlBuilder.Append("发车时间" + "\t");
                HtmlBuilder.Append("时效" + "\t");
                HtmlBuilder.Append("预到货时间" + "\t");
                HtmlBuilder.Append("签收人" + "\t");
                HtmlBuilder.Append("签收时间" + "\t");
                HtmlBuilder.Append("签到时间" + "\t");
                HtmlBuilder.Append("\n");

                DataTable dttemp = BaseHelper.ConvertToPostRecord(dt);
                foreach (DataRow dr in dttemp.Rows)
                {
                    HtmlBuilder.Append(dr["ShipmentID"].ToString() + "\t");
                    HtmlBuilder.Append(dr["SourceOrder"].ToString() + "\t");
                    HtmlBuilder.Append(dr["WarehouseName"].ToString() + "\t");
                    HtmlBuilder.Append(dr["ProjectName"].ToString() + "\t");
                    HtmlBuilder.Append(dr["Loading_No"].ToString() + "\t");
                    HtmlBuilder.Append(dr["PODUser"].ToString() + "\t");
                    // Same status mapping as the grid, except that an unrecognised code is written
                    // as "unknown" instead of being kept.
                    string strStatusText = dr["Shipment_Status"].ToString();
                    switch (strStatusText)
                    {
                        case "1":
                            strStatusText = "已签收";
                            break;
                        case "2":
                            strStatusText = "已拒收";
                            break;
                        case "3":
                            strStatusText = "部分签收";
                            break;
                        case "4":
                            strStatusText = "已签到";
                            break;
                        default:
                            strStatusText = "未知";
                            break;
                    }

                    HtmlBuilder.Append(strStatusText + "\t");
                    HtmlBuilder.Append(dr["ShipToName"].ToString() + "\t");
                    HtmlBuilder.Append(dr["ShipToAddress"].ToString() + "\t");
                    HtmlBuilder.Append(dr["AttentionTo"].ToString() + "\t");
                    HtmlBuilder.Append(dr["Loading_Time"].ToString() + "\t");
                    HtmlBuilder.Append(dr["Delhour"].ToString() + "\t");
                    HtmlBuilder.Append(dr["Arrive_Time"].ToString() + "\t");
                    HtmlBuilder.Append(dr["Record_by"].ToString() + "\t");
                    HtmlBuilder.Append(dr["Record_Time"].ToString() + "\t");
                    HtmlBuilder.Append(dr["Sign_Time"].ToString() + "\t");
                    HtmlBuilder.Append("\n");
                }

                HttpResponse resp = this.Page.Response;
                // Both the charset and the body encoding are set to GB2312 so the Chinese text is
                // encoded consistently for the download.
                resp.Charset = "GB2312";
                resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                // The file name is URL-encoded as UTF-8 so its Chinese characters can be sent in
                // the header.
                resp.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
                resp.Write(HtmlBuilder.ToString());
                // Ends the response so that no page markup follows the exported text.
                resp.End();
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, MessageType.Error);
            }
        }
    }
}
