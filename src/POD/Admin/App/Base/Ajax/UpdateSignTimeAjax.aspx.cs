/*
 * Answers an AJAX request that changes a shipment's sign time. When both shipmentid and
 * newsigntime are present on a non-postback request, it passes them to BaseApp.UpdateSignTime and
 * replies "OK". A missing parameter leaves the reply empty. A MissSessionException becomes a
 * timeout result, and any other exception message becomes an Error result, all sent from the
 * finally block.
 */
using System;
using System.Text;
using System.Web;
using POD.Admin.App.UI;
using POD.BLL;
using POD.Model;

namespace POD.Admin.App.Base.Ajax
{
    public partial class UpdateSignTimeAjax : HostPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            ClearCache();

            if (!this.IsPostBack)
            {
                StringBuilder sbf = new StringBuilder();
                try
                {
                    if (Request["shipmentid"] != null && Request["newsigntime"] != null)
                    {
                        string strShipmentID = f("shipmentid");
                        string strNewSignTime = f("newsigntime");

                        BaseApp oBaseApp = new BaseApp();
                        oBaseApp.UpdateSignTime(strShipmentID, strNewSignTime);

                        sbf.Append(HostPage.GetJsonStringResult("OK", AjaxMessageType.Info));
                    }
                }
                catch (MissSessionException)
                {
                    sbf.Append(HostPage.GetJsonStringResult(CONSTR_TIMEOUTWARING, AjaxMessageType.TimeOut));
                }
                catch (Exception ex)
                {
                    sbf.Append(HostPage.GetJsonStringResult(ex.Message, AjaxMessageType.Error));
                }
                finally
                {
                    ReturnJQueryAjaxResult(sbf.ToString());
                }
            }
        }
    }
}
