/*
 * Lets a user search for orders of this type that still need loading and pick a driver and vehicle
 * for them. The first request fills the warehouse, project, user and vehicle lists from the
 * current user's id. It also sets the date range to yesterday through today. Each search makes a
 * new id, keeps it in HidUUID and passes it with the filters to GetNeedLoadLorviVexOrders. The
 * hidden refresh button later reloads the grid from that id alone. Failures in the binding methods
 * are shown in MessageBar rather than thrown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using POD.BLL;
using POD.Model;
using POD.Admin.App.UI;
using log4net;
using Anole.Common;
using System.Threading;

namespace POD.Admin.App.Base
{
    public class OrderLoadLorviVex : POD.Admin.App.UI.HostPage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel3;
        protected HtmlGenericControl MessageBar;
        protected DropDownList DDLWarehouse;
        protected DropDownList DDLProject;
        protected TextBox TxtOrderNo;
        protected TextBox TxtShipToAttentionto;
        protected TextBox TxtShipToAddress;
        protected TextBox TxtCarrier;
        protected HtmlInputText TxtBeginDate;
        protected HtmlInputText TxtEndDate;
        protected UpdatePanel UpdatePanel2;
        protected Button BtnSearch;
        protected UpdateProgress udProgress;
        protected UpdatePanel UpdatePanel1;
        protected HtmlTable Tab_Orders;
        protected DropDownList DDLPodUser;
        protected DropDownList DDLVehicle;
        protected GridView GVOrders;
        protected HtmlInputHidden HidSelectIDStr;
        protected HtmlInputHidden HidCurrentUser;
        protected HtmlInputHidden HidUUID;
        protected Button HidBtnRefresh;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Lists and defaults are set only once, so postbacks keep the user's selections.
                if (!IsPostBack)
                {
                    BindDDLWarehouse();
                    BindDDLProject();
                    BindDDLPodUser();
                    // An empty warehouse id is used before any warehouse is chosen. A search with
                    // a warehouse selected binds this list again.
                    this.BindDDLVehicle("");
                    this.HidCurrentUser.Value = GetCurrentUserID();
                    // The results table stays hidden until a search finds rows.
                    this.Tab_Orders.Visible = false; 
                    // Dates are stored as yyyy-MM-dd text, which BindGVOrder parses later.
                    this.TxtBeginDate.Value = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                    this.TxtEndDate.Value = DateTime.Now.ToString("yyyy-MM-dd");


                    
                }
            }
            catch (POD.Admin.App.UI.MissSessionException)
            {
                string urlDirect = HttpUtility.HtmlEncode(GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(urlDirect);
            }
            catch (System.Threading.ThreadAbortException)
            { }
            catch (Exception)
            {
                throw;
            }
        }

        //绑定仓库
        private void BindDDLWarehouse()
        {
            try
            {
                POD.BLL.BaseApp myapp = new BaseApp();
                DataTable dt = myapp.GetUserWarehouses(GetCurrentID());
                // Old items are cleared only when rows came back.
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLWarehouse.Items.Clear();
                    this.DDLWarehouse.DataSource = dt;
                    DDLWarehouse.DataTextField = "warehousename";
                    DDLWarehouse.DataValueField = "warehouse";
                    DDLWarehouse.DataBind();
                }
                // A blank first item is added even when no rows came back. Its empty value is what
                // BindGVOrder tests to skip rebinding the vehicles.
                this.DDLWarehouse.Items.Insert(0, new ListItem("", ""));
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, POD.Admin.App.UI.HostPage.MessageType.Error);
            }
        }

        //绑定项目
        private void BindDDLProject()
        {
            try
            {
                POD.BLL.BaseApp myapp = new BaseApp();
                DataTable dt = myapp.GetUserProjects(GetCurrentID());
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLProject.Items.Clear();
                    this.DDLProject.DataSource = dt;
                    DDLProject.DataTextField = "projectname";
                    DDLProject.DataValueField = "project";
                    DDLProject.DataBind();
                }
                // Blank first entry, added whether or not any projects were found.
                this.DDLProject.Items.Insert(0, new ListItem("", ""));
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, POD.Admin.App.UI.HostPage.MessageType.Error);
            }
        }

        //绑定用户
        private void BindDDLPodUser()
        {
            try
            {
                POD.BLL.BaseApp myApp = new BaseApp();
                // The bound table must have user and userid columns for the text and value fields
                // below.
                DataTable dt = myApp.GetPodUserByAdminID("", GetCurrentID());
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLPodUser.Items.Clear();
                    this.DDLPodUser.DataSource = dt;
                    DDLPodUser.DataTextField = "user";
                    DDLPodUser.DataValueField = "userid";
                    DDLPodUser.DataBind();
                }
                // The prompt entry has an empty value, so a driver left unchosen posts an empty
                // id.
                this.DDLPodUser.Items.Insert(0, new ListItem("---请选择---", ""));
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, POD.Admin.App.UI.HostPage.MessageType.Error);
            }
        }

        //绑定车牌
        private void BindDDLVehicle(string wareId)
        {
            try
            {
                POD.BLL.BaseApp myApp = new BaseApp();
                DataTable dt = myApp.GetPodVehicleByAdminID(wareId, GetCurrentID());
                // Unlike the other lists, items are cleared before the row check. This method runs
                // again on searches, so a search that finds no vehicles still leaves one prompt
                // entry and no stale vehicles.
                this.DDLVehicle.Items.Clear();
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.DDLVehicle.DataSource = dt;
                    DDLVehicle.DataTextField = "licensenum";
                    // The license number serves as both the shown text and the value.
                    DDLVehicle.DataValueField = "licensenum";
                    DDLVehicle.DataBind();
                }
                this.DDLVehicle.Items.Insert(0, new ListItem("---请选择---", ""));
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, POD.Admin.App.UI.HostPage.MessageType.Error);
            }
        }

        //查询数据
        public void BindGVOrder()
        {
            try
            {
                // Holds the request for 1.5 seconds before any work.
                System.Threading.Thread.Sleep(1500);

                // Clears the selected ids so choices from the previous result do not carry into
                // the new one.
                this.HidSelectIDStr.Value = string.Empty;
                string Warehouse = this.DDLWarehouse.SelectedValue;
                // Choosing a warehouse rebinds the vehicle list to it, which also resets the
                // selected vehicle.
                if (!Anole.Common.Utils.IsEmptyString(Warehouse))
                {
                    BindDDLVehicle(Warehouse);
                }
                string Project = this.DDLProject.SelectedValue;
                string OrderNo = this.TxtOrderNo.Text.Trim();
                string ShipToAddress = this.TxtShipToAddress.Text.Trim();
                string ShipToAttentionto = this.TxtShipToAttentionto.Text.Trim();
                string BeginDate = this.TxtBeginDate.Value;
                string Carrier = this.TxtCarrier.Text.Trim();
                // The end bound is moved one day past the chosen date, e.g. an end date of the
                // 10th is sent as the 11th. An empty or malformed date throws and is shown as an
                // error.
                string EndDate = Convert.ToDateTime(this.TxtEndDate.Value).AddDays(1).ToString("yyyy-MM-dd");
                //获得专资送的订单 
                LorviVexApp lorviVexApp = new LorviVexApp();
                // A new 32 hex-character id without hyphens is made for each search. It is kept in
                // HidUUID for the refresh button.
                string guid = Guid.NewGuid().ToString().Replace("-","");
                this.HidUUID.Value = guid;
                DataTable dt = lorviVexApp.GetNeedLoadLorviVexOrders(GetCurrentID(), Warehouse, Project, OrderNo, ShipToAddress, ShipToAttentionto, BeginDate,
                    EndDate, guid, Carrier);
                // If rows are found, the table and grid are shown and any old message is hidden.
                // If none are found, both are hidden and a warning is shown.
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.Tab_Orders.Visible = true;
                    this.MessageBar.Visible = false;
                    this.GVOrders.Visible = true;
                    this.GVOrders.DataSource = dt;
                    this.GVOrders.DataBind();
                }
                else
                {
                    this.Tab_Orders.Visible = false;
                    this.GVOrders.Visible = false;
                    this.SetMessage(this.MessageBar, "没有符合条件的信息！", POD.Admin.App.UI.HostPage.MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, POD.Admin.App.UI.HostPage.MessageType.Error);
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
                // Hover shading skips rows whose client-side selected flag is set, so a selected
                // row keeps its own colour.
                e.Row.Attributes.Add("onmouseover", "if (!this.selected) this.style.backgroundColor='#eee';");
                e.Row.Attributes.Add("onmouseout", "if (!this.selected) this.style.backgroundColor='#fff';");
            }
        }

        /// <summary>
        /// Reloads the grid from the id of the last search only, without reading the filter fields
        /// again. With an empty HidUUID the lookup gets an empty id.
        /// </summary>
        protected void HidBtnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Pauses for half a second before querying.
                System.Threading.Thread.Sleep(500);
                LorviVexApp lorviVexApp = new LorviVexApp();
                DataTable dt = lorviVexApp.GetNeedLoadLorviVexOrders(this.HidUUID.Value);
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.Tab_Orders.Visible = true;
                    this.MessageBar.Visible = false;
                    this.GVOrders.Visible = true;
                    this.GVOrders.DataSource = dt;
                    this.GVOrders.DataBind();
                }
                else
                {
                    this.Tab_Orders.Visible = false;
                    this.GVOrders.Visible = false;
                    this.SetMessage(this.MessageBar, "没有符合条件的信息！", POD.Admin.App.UI.HostPage.MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, POD.Admin.App.UI.HostPage.MessageType.Error);
            }
        }
    }
}
