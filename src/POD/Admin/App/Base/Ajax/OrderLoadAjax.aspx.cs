/*
 * Answers an AJAX request that registers order rows against a POD user account. On a non-postback
 * request carrying both orderid and userid, it fetches rows with BaseApp.GetLoadOrderInfo, looks
 * up the user, builds one OrderBaseInfo per row and passes each to BaseApp.OrderLoad. The finally
 * block sends the outcome through ReturnJQueryAjaxResult: "OK" as Info, a timeout warning for
 * MissSessionException, or any other exception's message as Error. GetArriveTime derives an
 * arrival time from a loading time plus a duration code such as "1D5H".
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using Anole.Common;
using POD.Admin.App.UI;
using POD.BLL;
using POD.Model;

namespace POD.Admin.App.Base.Ajax
{
    public partial class OrderLoadAjax : HostPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            ClearCache();

            if (!this.IsPostBack)
            {
                // Stays empty unless a success or error result is appended, so a request missing
                // either parameter, or one whose order lookup returns no rows, gets an empty
                // string back.
                StringBuilder sbf = new StringBuilder();
                try
                {
                    if (Request["orderid"] != null && Request["userid"] != null)
                    {
                        string strOrderID = f("orderid");
                        // Drops the last character of the orderid value before the lookup. An
                        // empty value makes Substring throw, and that exception's message is
                        // returned as an Error result.
                        strOrderID = strOrderID.Substring(0, strOrderID.Length - 1);
                        string strUserID = f("userid");

                        BaseApp oBaseApp = new BaseApp();
                        DataTable dt = oBaseApp.GetLoadOrderInfo(strOrderID);
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            // The user is checked before the loop, so an unknown userid loads none
                            // of the rows and the thrown message reaches the client as an Error
                            // result.
                            UserInfo oUser = oBaseApp.GetUserByUserID(strUserID);
                            if (oUser != null)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    OrderBaseInfo oInfo = new OrderBaseInfo();
                                    oInfo.ShipmentID = dr["shipmentid"].ToString();
                                    // Both ShipmentID and SourceOrder come from the same
                                    // shipmentid column.
                                    oInfo.SourceOrder = dr["shipmentid"].ToString();
                                    oInfo.ShipToName = dr["shiptoname"].ToString();
                                    oInfo.ShipToAddress = dr["shiptoaddress1"].ToString();
                                    oInfo.AttentionTo = dr["shiptoattentionto"].ToString();
                                    oInfo.AttentionToPhone = dr["shiptophonenum"].ToString();
                                    // Driver fields come from the looked-up account rather than
                                    // the row. Each record starts with status "0" and the server's
                                    // current time as its creation time.
                                    oInfo.DriverNo = oUser.UserID;
                                    oInfo.DriverName = oUser.UserName;
                                    oInfo.ShipmentStatus = "0";
                                    oInfo.CreateTime = DateTime.Now.ToString();
                                    oInfo.LoadingTime = dr["loadingtime"].ToString();
                                    oInfo.DelHour = dr["delhour"].ToString();
                                    // The arrival time is copied from the row as it stands;
                                    // GetArriveTime is not called.
                                    oInfo.ArriveTime = dr["arrivetime"].ToString();
                                    oInfo.Project = dr["project"].ToString();
                                    oInfo.Warehouse = dr["warehouse"].ToString();
                                    oInfo.IsLorviVexOrder = "0";

                                    // Rows are saved one at a time, so an exception on a later row
                                    // leaves the earlier rows already passed to OrderLoad, while
                                    // the reply carries only the error.
                                    oBaseApp.OrderLoad(oInfo);
                                }
                            }
                            else
                                throw new Exception("POD账号不存在！");
                            // "OK" is appended only after every row has gone through OrderLoad
                            // without throwing.
                            sbf.Append(HostPage.GetJsonStringResult("OK", AjaxMessageType.Info));
                        }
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

        /// <summary>
        /// Returns loadingtime shifted by the days before "D" and the hours before "H" in delhour,
        /// or an empty string when the code fails any check. Trace: "1d5h" becomes "1D5H", gives a
        /// day head of "1" and an hour head of "5", and returns loadingtime plus 1 day and 5 hours.
        /// </summary>
        private string GetArriveTime(DateTime loadingtime, string delhour)
        {
            if (Utils.IsEmptyString(delhour) || Utils.IsEmptyString(loadingtime.ToString()))
            {
                return string.Empty;
            }

            // Upper-casing lets lowercase "d" and "h" count as markers.
            delhour = delhour.ToUpper();
            if (delhour.IndexOf("D") == -1 && delhour.IndexOf("H") == -1)
            {
                return string.Empty;
            }

            if (delhour.Length > 6)
            {
                return string.Empty;
            }
            // Counts each marker by the drop in length when it is removed: "1D2D" has length 4,
            // and length 2 without D, so it has 2 Ds and is rejected.
            if ((delhour.Length - delhour.Replace("D", "").Length) > 1
                || (delhour.Length - delhour.Replace("H", "").Length) > 1)
            {
                return string.Empty;
            }

            string strDHead = string.Empty;
            string strHHead = string.Empty;
            int iAddDays = 0;
            int iAddHours = 0;
            if (delhour.IndexOf("D") != -1)
            {
                // Everything before the D must be the day count, so in "5H1D" the head "5H1" is
                // not accepted as the count.
                strDHead = delhour.Substring(0, delhour.IndexOf("D"));
                if (!Utils.IsNumericString(strDHead))
                {
                    return string.Empty;
                }

                iAddDays = Int32.Parse(strDHead);
            }

            if (delhour.IndexOf("H") != -1)
            {
                strHHead = delhour.Substring(0, delhour.IndexOf("H"));

                // When D comes before H, only the text after the D counts as hours: the head "1D5"
                // becomes "5".
                if (strHHead.IndexOf("D") != -1)
                {
                    strHHead = strHHead.Substring(strHHead.IndexOf("D") + 1, strHHead.Length - (strHHead.IndexOf("D") + 1));
                }

                if (!Utils.IsNumericString(strHHead))
                {
                    return string.Empty;
                }

                iAddHours = Int32.Parse(strHHead);
                // Hours must stay in the 0–23 range; days are limited only by the six-character
                // cap on the whole code.
                if (iAddHours >= 24)
                {
                    return string.Empty;
                }
            }

            // With only "2H", iAddDays stays 0 and the result is loadingtime plus 2 hours.
            DateTime dt = loadingtime.AddDays(iAddDays);
            dt = dt.AddHours(iAddHours);

            return dt.ToString();
        }
    }
}
