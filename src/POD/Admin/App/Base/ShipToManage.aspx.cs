/*
 * Lists ship-to records in a grid, 20 per page, through ANPager. The first request binds page 1,
 * and later pages come from ANPager_PageChanging. That handler stores the new page on the pager
 * before calling BindGVShipTo, which reads its page from there. The page fields only hold values
 * within one request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using POD.Admin.App.UI;
using System.Data;
using Wuqi.Webdiyer;
using Anole.Common;

namespace POD.Admin.App.Base
{
    public partial class ShipToManage : HostPage
    {
        private int pagesize = 20;
        private int pageindex = 1;
        private int pagecount;
        private int counts;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    BindGVShipTo();
                }
            }
            catch (MissSessionException)
            {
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
        public void BindGVShipTo()
        {
            try
            {
                this.pageindex = this.ANPager.CurrentPageIndex;
                if (this.pageindex <= 0)
                    this.pageindex = 1;

                POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
                // No filters are passed, so every ship-to is paged, and counts receives the total
                // count for the pager.
                DataTable dt = ba.GetShipTos(this.pagesize, this.pageindex, out this.pagecount,out this.counts);

                if (dt != null && dt.Rows.Count > 0)
                {
                    MessageBar.Visible = false;
                    this.GVShipTo.Visible = true;
                    this.GVShipTo.DataSource = dt;
                    this.GVShipTo.DataBind();                     
                    this.ANPager.PageSize = this.pagesize;           
                    // For example, 45 ship-tos give RecordCount 45 and three pages of 20.
                    this.ANPager.RecordCount = this.counts;
                }
                else
                {
                    this.GVShipTo.Visible = false;
                    SetMessage(MessageBar, "没有符合条件的信息！", HostPage.MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }

        protected void GVShipTo_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Hover shading is skipped for rows whose client-side selected property is set, so
                // a selected row keeps its own colour.
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");
            }
        }


        protected void ANPager_PageChanging(Object src, PageChangingEventArgs e)
        {
            ANPager.CurrentPageIndex = e.NewPageIndex;
            BindGVShipTo();
        }

    }
}
