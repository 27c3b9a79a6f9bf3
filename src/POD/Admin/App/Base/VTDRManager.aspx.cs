/*
 * Search and export page for vehicle driving records, filtered by user ID, licence number and a
 * begin/end date range. On the first load the date boxes are pre-filled, and the Search button
 * binds the matching rows to the grid inside an update panel. Export runs the same query and sends
 * the rows as tab-separated text with an .xls name, encoded as GB2312. Each handler turns failures
 * into an error message in the message bar.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using POD.Admin.App.UI;
using POD.BLL;
using System.Threading;
using Anole.Common;
using System.Text;

namespace POD.Admin.App.Base
{
    public partial class VTDRManager : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {                
                if (!IsPostBack)
                {
                    // The default range runs from the previous calendar day through today, both
                    // written as yyyy-MM-dd.
                    TxtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    TxtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");
                 }
            }
            catch (MissSessionException)
            {
                // A MissSessionException raised while loading sends the browser to the
                // session-warning page under the configured root path.
                string url = Server.HtmlEncode(GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(url);
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 绑定行车记录
        /// </summary>
        public void BindGVRecords()
        {
            try
            {
                Thread.Sleep(500);//延迟500毫秒
                // Filters are passed as the raw box text, so an empty box goes through as an empty
                // string.
                string userid = TxtUserID.Text;
                string licenseNumber = TxtLicenseNumber.Text;
                string BeginDate = TxtBeginDate.Value;
                string EndDate = TxtEndDate.Value;

                BaseApp modelManager = new BaseApp();
                DataTable dtRecords = modelManager.GetVTDR(userid,licenseNumber,BeginDate,EndDate);
                // A null table or zero rows hides the grid and shows a warning in place of an
                // empty table.
                if (dtRecords != null && dtRecords.Rows.Count > 0)
                {
                    MessageBar.Visible = false;
                    GVRecords.Visible = true;
                    GVRecords.DataSource = dtRecords;
                    GVRecords.DataBind();
                }
                else
                {
                    GVRecords.Visible = false;
                    SetMessage(MessageBar,"没有符合条件的信息！",MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            BindGVRecords();
        }

        protected void GVRecords_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows get the hover highlight, so header and footer rows are left alone.
            // The script skips rows whose client-side selected property is truthy, so a selected
            // row keeps its colour on hover.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");
            }  
        }

        /// <summary>
        /// 导出行车记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnExport_Click(object sender, EventArgs e)
        {
            try
            {                
                string userid = TxtUserID.Text;
                string licenseNumber = TxtLicenseNumber.Text;
                string BeginDate = TxtBeginDate.Value;
                string EndDate = TxtEndDate.Value;

                BaseApp modelManager = new BaseApp();
                DataTable dtRecords = modelManager.GetVTDR(userid, licenseNumber, BeginDate, EndDate);
                // An empty result stops here with a warning, and no file is sent.
                if (dtRecords.Rows.Count < 1)
                {
                    SetMessage(MessageBar, "没有符合条件的信息！", MessageType.Warning);
                    return;
                }
                // The name carries a timestamp down to the second, so two exports started in the
                // same second get the same name.
                string fileName = "行车记录" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls";
                StringBuilder strBuilder = new StringBuilder();
                // The header has 14 tab-separated columns plus a trailing tab, matching the 14
                // cells each data row writes below. Every line ends with a tab and then a newline.
                strBuilder.Append("手机号\t车牌号\t出车前里程数\t收车里程数\t加油日期\t加油费用\t加油升数\t路桥费\t停车费\t保养费\t维修费\t其它费\t记录时间\t仓库\t\n");
                foreach (DataRow dr in dtRecords.Rows)
                {
                    strBuilder.Append(dr["UserID"].ToString() + "\t");
                    strBuilder.Append(dr["LicenseNumber"].ToString() + "\t");
                    strBuilder.Append(dr["MileageStart"].ToString() + "\t");
                    strBuilder.Append(dr["MileageEnd"].ToString() + "\t");
                    // A null column gives an empty string from ToString, so a missing date leaves
                    // an empty cell. Otherwise the value is parsed and rewritten with seconds
                    // included.
                    if (!Utils.IsEmptyString(dr["GasDate"].ToString()))
                    {
                        strBuilder.Append(DateTime.Parse(dr["GasDate"].ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "\t");
                    }
                    else
                    {
                        strBuilder.Append("\t");
                    }
                    strBuilder.Append(dr["GasCost"].ToString() + "\t");
                    strBuilder.Append(dr["GasLevel"].ToString() + "\t");
                    strBuilder.Append(dr["RoadCost"].ToString() + "\t");
                    strBuilder.Append(dr["StopCost"].ToString() + "\t");
                    strBuilder.Append(dr["MaintainCost"].ToString() + "\t");
                    strBuilder.Append(dr["RepairCost"].ToString() + "\t");
                    strBuilder.Append(dr["OtherCost"].ToString() + "\t");
                    if (!Utils.IsEmptyString(dr["RecordTime"].ToString()))
                    {
                        // The record time is rewritten only to the minute, unlike the fuelling
                        // date above, which keeps seconds.
                        strBuilder.Append(DateTime.Parse(dr["RecordTime"].ToString()).ToString("yyyy-MM-dd HH:mm") + "\t");
                    }
                    else
                    {
                        strBuilder.Append("\t");
                    }
                    strBuilder.Append(dr["warehouse"].ToString() + "\t\n");
                }
                HttpResponse response = this.Page.Response;
                // The body is written in GB2312, while the Chinese file name is URL-encoded as
                // UTF-8 so it can travel in the header.
                response.Charset = "GB2312";
                response.ContentEncoding = Encoding.GetEncoding("GB2312");
                response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
                response.Write(strBuilder.ToString());
                // Response.End raises ThreadAbortException, and the catch below also receives it.
                // HostPage.Render then skips the page markup while the abort is pending, so only
                // the tab text reaches the file.
                response.End();
            }
            catch (Exception ex)
            {                
                SetMessage(MessageBar, ex.Message, MessageType.Error);
            }            
        }
    }
}
