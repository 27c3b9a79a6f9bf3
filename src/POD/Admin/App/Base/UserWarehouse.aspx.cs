/*
 * Edits which warehouses an admin account may use. The first GET lists every warehouse as a
 * checkbox, then ticks the ones already linked to the admin whose ID comes from the query string.
 * Saving sends the ticked warehouse IDs to BaseApp.SaveUserWarehouseRights for that same admin.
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
using System.Collections.Generic;
using System.Linq.Expressions;

namespace POD.Admin.App.Base
{
    public partial class UserWarehouse : POD.Admin.App.UI.HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BindCheckBoxList();
            }
        }

        /// <summary>
        /// 绑定 CheckBoxList
        /// </summary>
        public void BindCheckBoxList()
        {
            try
            {
                BaseApp app = new BaseApp();
                DataTable dt = app.GetWarehouses();
                if (dt != null && dt.Rows.Count > 0)
                {
                    CBLWarehouse.Items.Clear();
                    CBLWarehouse.DataSource = dt;
                    CBLWarehouse.DataTextField = "warehousename";
                    CBLWarehouse.DataValueField = "id";
                    CBLWarehouse.DataBind();
                    // Pre-selection runs only after the list has items; with no warehouses,
                    // nothing is bound or ticked.
                    SetDefaultValue();
                }
            }
            catch (Exception ex)
            {
                this.SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }

        /// <summary>
        /// 设置默认值
        /// </summary>
        private void SetDefaultValue()
        {
            BaseApp app = new BaseApp();
            int adminID = 0;
            // A missing ID falls back to 0. A non-numeric ID makes int.Parse throw, which
            // BindCheckBoxList catches and shows in the message bar.
            if (!Utils.IsEmptyString(q("ID"))) adminID = int.Parse(q("ID"));
            DataTable dt = app.GetUserWarehouses(adminID);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    for (int j = 0; j < CBLWarehouse.Items.Count; j++)
                    {
                        ListItem item = CBLWarehouse.Items[j];
                        // Compares each linked row's warehouseid with each item's value, which
                        // holds the warehouse table's id column; every row is checked against
                        // every item.
                        if (row["warehouseid"].ToString() == item.Value)
                        {
                            item.Selected = true;
                            // Linked items are drawn in black. Text without a font tag is wrapped
                            // in a black font tag, and text that already has one gets red replaced
                            // by Black.
                            item.Text = item.Text.IndexOf("font") == -1 ? "<font color='Black'>" + item.Text + "</font>" : item.Text.Replace("red", "Black");

                        }
                    }
                }
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                int adminID = 0;
                if (!Utils.IsEmptyString(q("ID"))) adminID = int.Parse(q("ID"));
                List<int> warehouseList = new List<int>();
                foreach (ListItem item in CBLWarehouse.Items)
                {
                    // Each ticked value is parsed back to an int; with nothing ticked, an empty
                    // list is saved.
                    if (item.Selected == true) warehouseList.Add(int.Parse(item.Value));//设置关系列表
                }

                BaseApp app = new BaseApp();
                app.SaveUserWarehouseRights(adminID, warehouseList);
                // After a successful save the button is disabled, so the same set cannot be
                // submitted again from this page view.
                BtnSave.Enabled = false;
                SetMessage(MessageBar, "添加成功", MessageType.Info);
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        }
    }
}
