/*
 * Shows the call records for one shipment in a grid on the first load of the page, taking the
 * shipment id from the shipmentid query parameter. A null or empty result hides the grid and shows
 * a warning instead. A failure during binding is shown as an error message rather than raised.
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
using System.Threading;
using POD.Admin.App.UI;

namespace POD.Admin.App.Base
{
    public partial class DialRecord : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {                
                // Binding only on the first request means postbacks do not run the query again.
                if (!IsPostBack)
                {
                    BindRecord();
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
        /// 绑定拨打记录
        /// </summary>
        public void BindRecord()
        {
            try
            {
                // A missing parameter yields an empty string, and that empty id is still passed to
                // the query.
                string shipmentid = q("shipmentid");
                BaseApp modelManager = new BaseApp();
                DataTable dtRecords = modelManager.getCallRecord(shipmentid);
                if (dtRecords != null && dtRecords.Rows.Count > 0)
                {
                    MessageBar.Visible = false;
                    GVRecord.Visible = true;
                    GVRecord.DataSource = BaseHelper.ConvertToCallRecord(dtRecords);
                    GVRecord.DataBind();
                }
                else
                {
                    GVRecord.Visible = false;
                    SetMessage(MessageBar, "没有符合条件的信息！", MessageType.Warning);
                }
            }
            catch (Exception ex)
            {
                SetMessage(MessageBar, ex.Message, MessageType.Error);
            }
        } 
    }
}
