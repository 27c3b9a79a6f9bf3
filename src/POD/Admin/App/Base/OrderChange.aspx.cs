/*
 * Fills a shipment's change form on first load. The shipment ID, the recipient phone and the
 * current POD driver come from BaseApp.getBaseOrder. The driver list for the current admin is then
 * bound, with the order's driver preselected. Errors during loading are shown in MessageBar rather
 * than breaking the page, and a missing order leaves every field empty.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using POD.Admin.App.UI;
using System.Data;

namespace POD.Admin.App.Base
{
    public partial class OrderChange : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    initialInfo();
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

        private void initialInfo()
        {
            try
            {
                string shipmentid = q("shipmentid");

                //初始化订单变更信息
                POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
                POD.Model.OrderBaseInfo myorder = ba.getBaseOrder(shipmentid);
                
                if (myorder != null)
                {
                    // The label shows the requested shipment ID itself, not a value read back from
                    // the order.
                    this.LabShipmentID.Text = shipmentid;
                    this.TxtShipToPhone.Text = myorder.AttentionToPhone;
                    // The driver number is followed by the name in full-width parentheses, e.g.
                    // "D01（name）".
                    this.LabOldPodUser.Text = myorder.DriverNo + "（" + myorder.DriverName + "）";

                    BindDDLPodAccount(myorder.DriverNo);
                }
               
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
        private void BindDDLPodAccount(string userid)
        {
            try
            {
                POD.BLL.BaseApp ba = new POD.BLL.BaseApp();
                // Passes an empty warehouse argument together with the current admin's ID.
                // QueryOrder makes the same call when its warehouse list is on the empty option.
                DataTable dt = ba.GetPodUserByAdminID("",GetCurrentID());

                if (dt != null && dt.Rows.Count > 0)
                {
                    DDLPODAccount.Enabled = true;
                    this.DDLPODAccount.Items.Clear();
                    this.DDLPODAccount.DataSource = dt;
                    this.DDLPODAccount.DataTextField = "user";
                    this.DDLPODAccount.DataValueField = "userid";
                    this.DDLPODAccount.DataBind();

                    // The order's driver number is matched against the "userid" values. If it is
                    // not in the list, the default first entry stays selected.
                    ListItem item = this.DDLPODAccount.Items.FindByValue(userid);
                    if (item != null)
                        item.Selected = true;

                }
                else
                {
                    this.DDLPODAccount.Items.Clear();
                    // With no users, the list is emptied and disabled, so no new driver can be
                    // picked.
                    DDLPODAccount.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
    }
}
