/*
 * Popup form for adding or editing one vehicle, driven by the Mode query-string value compared
 * case-insensitively with ADD or EDIT. On first load it binds the admin's warehouses and, in edit
 * mode, fills in the licence number and warehouse from the query string. Saving calls AddVehicle
 * or UpdateVehicle with the entered licence and the selected warehouse ID, then returns to
 * VehicleManage.aspx with a message.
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
    public partial class VehicleToPopup : POD.Admin.App.UI.HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    BindDDLWarehouse();
                    SetPageloadDataBind();    
                }
            }
            catch (MissSessionException)
            {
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
        /// 绑定有关仓库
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
                    DDLWarehouse.DataValueField = "warehouseid";
                    DDLWarehouse.DataBind();
                }
                // The blank first item has an empty value; saving with it selected fails in
                // int.Parse, and the save handler reports that in the message bar.
                DDLWarehouse.Items.Insert(0, new ListItem("", "")); 

            }
            catch (Exception ex)
            {
                this.SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

        /// <summary>
        /// 页面载入设置控件值
        /// </summary>
        private void SetPageloadDataBind()
        {
            BaseApp app = new BaseApp();
            if (q("Mode").ToUpper() == "ADD") 
            {
                Head1.Title = "新增车辆信息";
                TxtLinceNum.Enabled = true;
            }
            else if (q("Mode").ToUpper() == "EDIT") 
            {
                Head1.Title = "编辑车辆信息";
                string licensenum = q("licensenum");
                string warehousename = q("warehousename");
                TxtLinceNum.Text = licensenum;
                // Selects the warehouse by its display text from the query string, which works
                // only because BindDDLWarehouse has already run. FindByText returns null when no
                // item matches, IndexOf then gives -1, and the selection is cleared.
                DDLWarehouse.SelectedIndex = DDLWarehouse.Items.IndexOf(DDLWarehouse.Items.FindByText(warehousename));
            }
            // The visible heading copies the page title set above; with any other Mode it keeps
            // the title from markup.
            LabTitle.Text = Head1.Title;
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            BaseApp app = new BaseApp();
            try
            {
                string msg = string.Empty;
                if (q("Mode").ToUpper() == "ADD")
                {
                    app.AddVehicle(TxtLinceNum.Text.Trim(), int.Parse(DDLWarehouse.SelectedValue.Trim())); 
                    msg = "添加成功";
                }
                else if (q("Mode").ToUpper() == "EDIT")
                {
                    // Edit mode also needs the vehicle ID from the VID query-string value; a
                    // missing or non-numeric VID throws, and the page stays open showing the
                    // error.
                    app.UpdateVehicle(TxtLinceNum.Text.Trim(), int.Parse(DDLWarehouse.SelectedValue.Trim()), int.Parse(q("VID")));
                    msg = "编辑成功";
                }
                // Runs even when Mode matches neither value, in which case nothing is saved and
                // the message is empty.
                string parentFormPage = GetRootPath() + "/App/Base/VehicleManage.aspx";//跳转回主页面 
                ShowAndRedirect(this, msg, parentFormPage);
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }
    }
}
