/*
 * Paged list of vehicles for the current login, filtered by warehouse and vehicle ID. The first
 * load fills the warehouse list and then binds the first page. BindGVehicles calls
 * BaseApp.GetVehicles with a page size of 20 and feeds the returned total to the AspNetPager
 * control. Searching resets to page 1, and a page change stores the new index before rebinding.
 * Removing a vehicle deletes it by the ID held in HidVehToID, then rebinds and reports the outcome
 * on MessageBar.
 */
using System;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;
using POD.Admin.App.UI;
using POD.BLL;

namespace POD.Admin.App.Base
{
    public partial class VehicleManage : HostPage
    {
        /// <summary>
        /// Rows per page passed to GetVehicles and to the pager.
        /// </summary>
        private int pagesize = 20;
        private int pagecount;
        private int counts;
        private int pageindex = 1;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsPostBack)
                {
                    // The warehouse list must be filled before the grid, because BindGVehicles
                    // reads DDLWarehouse.SelectedValue.
                    BindDDLWarehouse();
                    BindGVehicles();
                }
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

                // A blank entry with an empty value is inserted at the top, even when no
                // warehouses were returned.
                this.DDLWarehouse.Items.Insert(0,new ListItem("","")); 
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, MessageType.Error);
            }
        }

        /// <summary>
        /// Queries one page of vehicles for the logged-in user with the selected warehouse and
        /// trimmed vehicle ID, passing a fixed 0 as the second argument. It binds the grid and
        /// updates the pager, or hides the grid and shows a "no matching information" warning.
        /// </summary>
        public void BindGVehicles()
        {
            try
            {
                // A pager index of 0 or less is treated as page 1.
                pageindex = this.ANPager.CurrentPageIndex;
                if (pageindex <= 0) pageindex = 1;

                string strWH = this.DDLWarehouse.SelectedValue;
                int iLoginID = HostPage.GetCurrentID();
                string strVehicleID = this.TxtVehicleID.Text.Trim();

                BaseApp oBaseApp = new BaseApp();
                DataTable dt = oBaseApp.GetVehicles(iLoginID,0,strWH, strVehicleID, pagesize, pageindex, out pagecount, out counts);
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.MessageBar.Visible = false;
                    this.GVehicle.Visible = true;
                    this.GVehicle.DataSource = dt;
                    this.GVehicle.DataBind();

                    this.ANPager.PageSize = pagesize;
                    this.ANPager.RecordCount = counts;
                }
                else
                {
                    this.GVehicle.Visible = false;
                    this.SetMessage(MessageBar, "没有符合条件的信息！", MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, MessageType.Error);
            }
        }

        protected void ANPager_PageChanging(object src, PageChangingEventArgs e)
        {
            // The index is stored first because BindGVehicles reads it from the pager.
            ANPager.CurrentPageIndex = e.NewPageIndex;
            BindGVehicles();
        }

        protected void GVehicle_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");
            }
        }

        protected void btnSear_Click(object sender, EventArgs e)
        {
            // A new search restarts at page 1.
            ANPager.CurrentPageIndex = 1;
            BindGVehicles();
        }

        /// <summary>
        /// Removes the vehicle whose ID is in HidVehToID. An empty value sends 0 to RemoveVehicle,
        /// and a non-numeric value makes int.Parse throw into the outer catch, which shows the
        /// message on MessageBar.
        /// </summary>
        protected void HidBtnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                int iVehToID = 0;
                if (!Anole.Common.Utils.IsEmptyString(this.HidVehToID.Value))
                    iVehToID = int.Parse(this.HidVehToID.Value);

                try
                {
                    BaseApp oBaseApp = new BaseApp();

                    oBaseApp.RemoveVehicle(iVehToID);

                    // The grid is rebound before the success message is set, so the list no longer
                    // shows the removed vehicle.
                    BindGVehicles();

                    this.SetMessage(this.MessageBar, "删除成功！", MessageType.Info);
                }
                catch (Exception exp)
                {
                    this.SetMessage(this.MessageBar, exp.Message, MessageType.Error);
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, MessageType.Error);
            }
        }
    }
}
