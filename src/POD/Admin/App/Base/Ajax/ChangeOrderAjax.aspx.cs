/*
 * Answers a jQuery Ajax call that changes an order. When the shipmentid, poduser and shiptophone
 * parameters are all present, their values go to BaseApp.ChangeOrder and an "OK" info result is
 * built. A missing session becomes a timeout result, and any other exception becomes an error
 * result carrying its message. The finally block always hands the built text to
 * ReturnJQueryAjaxResult, so a request lacking a parameter gets an empty body.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using POD.Admin.App.UI;
using POD.Admin.App.Base;
using POD.BLL;

namespace POD.Admin.App.Base.Ajax
{
    public class ChangeOrderAjax : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ClearCache();
            if (!IsPostBack)
            {
                StringBuilder sb = new StringBuilder();

                try
                {
                    if (Request["shipmentid"] != null && Request["poduser"] != null && Request["shiptophone"] != null)
                    {
                        string shipmentid = g("shipmentid");
                        string poduser = g("poduser");
                        string shiptophone = g("shiptophone");

                        BaseApp bll = new BaseApp();
                        bll.ChangeOrder(shipmentid, poduser, shiptophone);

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
                    ReturnJQueryAjaxResult(sb.ToString());
                }
            }
        }
    }
}
