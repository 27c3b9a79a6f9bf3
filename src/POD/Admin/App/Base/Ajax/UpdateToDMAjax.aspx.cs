/*
 * Handles an AJAX request that sends the sign-in information of one order to DM through
 * BaseApp.UpdateSignInfoToDM and answers with JSON. An empty returned error string gives "OK" as
 * Info, and a non-empty one is returned as Error. A MissSessionException gives the timeout
 * message, and any other exception's message is returned as Error.
 */
using System;
using System.Linq;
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
using System.Text;

namespace POD.Admin.App.Base.Ajax
{
    public partial class UpdateToDMAjax : POD.Admin.App.UI.HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ClearCache();
            if (!IsPostBack)
            {
                StringBuilder sb = new StringBuilder();
                try
                {
                    // Without an orderid, the builder stays empty and the finally block returns an
                    // empty string.
                    if (Request["orderid"] != null)
                    {
                        string orderid = g("orderid");

                        BaseApp app = new BaseApp();
                        string strError = app.UpdateSignInfoToDM(orderid);
                        if (!Utils.IsEmptyString(strError))
                            sb.Append(GetJsonStringResult(strError, AjaxMessageType.Error));
                        else
                            sb.Append(GetJsonStringResult("OK", AjaxMessageType.Info));
                    }
                }
                catch (MissSessionException)
                {
                    sb.Append(GetJsonStringResult(CONSTR_TIMEOUTWARING, AjaxMessageType.TimeOut));
                }
                catch (Exception ex)
                {
                    sb.Append(GetJsonStringResult(ex.Message, AjaxMessageType.Error));
                }
                finally
                {
                    // Runs on every path, including failures, so the caller gets a reply either
                    // way.
                    ReturnJQueryAjaxResult(sb.ToString());
                }
            }
        }
    }
}
