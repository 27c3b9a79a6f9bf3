/*
 * Paged search page for shipment loads. BindGVShipLoad reads the load number, driver number, date
 * range, status and the pager's current page, then asks BaseApp.GetShipLoads for one page of 20
 * rows together with the total count. That count drives the AspNetPager control. The search button
 * restarts at page 1, and a page change stores the new index before rebinding. Row binding turns
 * status codes in cell 6 into coloured labels.
 */
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Anole.Common;
using POD.Admin.App.UI;
using POD.BLL;
using Wuqi.Webdiyer;

namespace POD.Admin.App.Base
{
    public partial class QueryShipLoad : HostPage
    {
        /// <summary>
        /// Rows per page, copied onto the pager after each successful query.
        /// </summary>
        private int pagesize = 20;
        private int pagecount;
        /// <summary>
        /// Total matching records returned by GetShipLoads; the pager derives the page count from
        /// it, so 45 records at 20 per page give 3 pages.
        /// </summary>
        private int counts;
        private int pageindex = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
            }
            catch (MissSessionException)
            {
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

        public void BindGVShipLoad()
        {
            try
            {
                // A pager index of 0 or less is treated as page 1.
                pageindex = this.ANPager.CurrentPageIndex;
                if (pageindex <= 0) pageindex = 1;

                string strLoadNo = this.TxtLoadNo.Text.Trim();
                string strDriverNo = this.TxtDriverNo.Text.Trim();
                string strBeginDate = this.TxtBeginDate.Value;
                string strEndDate = this.TxtEndDate.Value;
                string strStatus = this.DDLStatus.SelectedValue;

                BaseApp oBaseApp = new BaseApp();
                DataTable dt = oBaseApp.GetShipLoads(strLoadNo, strDriverNo,strStatus ,strBeginDate, strEndDate, pagesize, pageindex, out pagecount, out counts);
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.MessageBar.Visible = false;
                    this.GVLoadInfo.Visible = true;
                    this.ANPager.Visible = true;
                    this.GVLoadInfo.DataSource = dt;
                    this.GVLoadInfo.DataBind();

                    // The pager's size and record count are refreshed from each query so its page
                    // links match the current filter.
                    this.ANPager.PageSize = pagesize;
                    this.ANPager.RecordCount = counts;
                }
                else
                {
                    // With no rows, the pager is hidden along with the grid.
                    this.GVLoadInfo.Visible = false;
                    this.ANPager.Visible = false;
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
            // A new search always starts from the first page, so the old page index is not used
            // against a new filter.
            this.ANPager.CurrentPageIndex = 1;
            BindGVShipLoad();
        }

        protected void GVLoadInfo_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");

                // Codes 0, 1 and 2 map to unsigned (gray), signed (green) and rejected (red);
                // other values are left untouched.
                switch (e.Row.Cells[6].Text)
                {
                    case "0":
                        e.Row.Cells[6].Text = "未签收";
                        e.Row.Cells[6].ForeColor = Color.Gray;
                        break;
                    case "1":
                        e.Row.Cells[6].Text = "已签收";
                        e.Row.Cells[6].ForeColor = Color.Green;
                        break;
                    case "2":
                        e.Row.Cells[6].Text = "已拒收";
                        e.Row.Cells[6].ForeColor = Color.Red;
                        break;
                    default:
                        break;
                }
 
            }
        }

        protected void ANPager_PageChanging(object src, PageChangingEventArgs e)
        {
            // BindGVShipLoad reads ANPager.CurrentPageIndex, so the new index must be set before
            // binding.
            ANPager.CurrentPageIndex = e.NewPageIndex;
            BindGVShipLoad();
        }
    }
}
