/*
 * Handles jQuery AJAX calls that either cancel an order's load or load selected orders onto a
 * driver, and answers with a JSON result string. The cancel path is chosen by optype=CancleLoad
 * and returns early. Otherwise the request must carry orderid, userid and uuid. Rows looked up by
 * uuid and ids are turned one by one into OrderBaseInfo records, loaded with OrderLoad and posted
 * with PostOrderInfo. Errors become JSON error or timeout results instead of reaching the caller.
 */
using System;
using System.Text;
using System.Data;
using POD.Admin.App.UI;
using POD.Model;
using POD.BLL;
using Anole.Common;

namespace POD.Admin.App.Base.Ajax
{
    public class LoadOrderLorviVexAjax : POD.Admin.App.UI.HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.ClearCache();
            if (this.IsPostBack == false)
            {
                StringBuilder sbJsonResult = new StringBuilder();
                if (Request["optype"] == "CancleLoad")
                {
                    // -1 marks failure until the business call returns a count. Any count of zero
                    // or more, including zero affected rows, is reported as OK.
                    int AffectCount = -1;
                    BaseApp myAppBase = new BaseApp();
                    if (Request["orderid"] != "")
                    {
                        string OrderID = f("orderid");
                        AffectCount = myAppBase.CancleOrderLoad(OrderID);
                        if (AffectCount >= 0)
                        {
                            sbJsonResult.Append(POD.Admin.App.UI.HostPage.GetJsonStringResult("OK", AjaxMessageType.Info));
                        }
                        else
                        {
                            sbJsonResult.Append(POD.Admin.App.UI.HostPage.GetJsonStringResult("装载失败,请联系管理员！", AjaxMessageType.Error));
                        }
                    }
                    else
                    {
                        sbJsonResult.Append(POD.Admin.App.UI.HostPage.GetJsonStringResult("选中订单号为空", AjaxMessageType.Error));
                    }
                    // Returns here so the load path below never runs for a cancel request.
                    this.ReturnJQueryAjaxResult(sbJsonResult.ToString());
                    return;
                }

                
                try
                {
                    // If any of the three parameters is missing, nothing is appended and the
                    // finally block sends an empty result.
                    if (Request["orderid"] != null && Request["userid"] != null && Request["uuid"] != null)
                    {
                        
                        string sSelectIDStr = f("orderid");
                        // Drops the last character of the id list, e.g. "A,B," becomes "A,B".
                        sSelectIDStr = sSelectIDStr.Substring(0, sSelectIDStr.Length - 1);
                        string DriverID = f("userid");
                        string Uuid = f("uuid");
                        string LicenseNum = f("linceid");

                        
                        LorviVexApp VApp = new LorviVexApp();
                        // The uuid goes in with the ids. OrderLoadLorviVex.BindGVOrder stores a
                        // fresh 32-character id per search in HidUUID.
                        DataTable Dt = VApp.GetLoadOrderInfo(Uuid,sSelectIDStr);
                        // No matching rows raises an exception, and its message becomes the JSON
                        // error.
                        if (Dt != null && Dt.Rows.Count > 0)
                        {
                            BaseApp myApp = new BaseApp();
                            // The driver must exist. The loaded orders take the driver number and
                            // name from this record, not from the request.
                            UserInfo userInfo = myApp.GetUserByUserID(DriverID);
                            if (userInfo != null)
                            {
                                
                                LorviVexApp app = new LorviVexApp();
                                // Each row is loaded and posted before the next one is read. An
                                // exception partway through stops the loop after the rows already
                                // handled.
                                foreach (DataRow row in Dt.Rows)
                                {
                                    OrderBaseInfo lorviVexOrder = new OrderBaseInfo();
                                    lorviVexOrder.ShipmentID = row["shipmentid"].ToString();
                                    lorviVexOrder.SourceOrder = row["sourceorder"].ToString();
                                    lorviVexOrder.ShipToName = row["shiptoname"].ToString();
                                    lorviVexOrder.ShipToAddress = row["shiptoaddress1"].ToString();
                                    lorviVexOrder.AttentionTo = row["shiptoattentionto"].ToString();
                                    lorviVexOrder.AttentionToPhone = row["shiptophonenum"].ToString();
                                    lorviVexOrder.DriverNo = userInfo.UserID;
                                    lorviVexOrder.DriverName = userInfo.UserName;
                                    // New loads start with status "0" and are flagged as this
                                    // order type with "1".
                                    lorviVexOrder.ShipmentStatus = "0";
                                    lorviVexOrder.CreateTime = DateTime.Now.ToString();
                                    lorviVexOrder.LoadingTime = row["loadingtime"].ToString();
                                    lorviVexOrder.DelHour = row["delhour"].ToString();
                                    lorviVexOrder.ArriveTime = row["arrivetime"].ToString();
                                    lorviVexOrder.Project = row["project"].ToString();
                                    lorviVexOrder.Warehouse = row["warehouse"].ToString();
                                    lorviVexOrder.IsLorviVexOrder = "1";
                                    // The license number comes from the linceid parameter, which
                                    // is not among the three checked above.
                                    lorviVexOrder.LicenseNum = LicenseNum;
                                    app.OrderLoad(lorviVexOrder, Uuid);
                                    app.PostOrderInfo(lorviVexOrder.SourceOrder);
                                }
                            }
                            else
                                throw new Exception("POD账号不存在！");
                        }
                        else
                            throw new Exception("选中订单不存在或已装载！");
                        // Reached only when every row went through without an exception.
                        sbJsonResult.Append(HostPage.GetJsonStringResult("OK", AjaxMessageType.Info));
                    }
                }
                catch (MissSessionException)
                {
                    // A lost session is reported with the timeout message type rather than the
                    // error type.
                    sbJsonResult.Append(HostPage.GetJsonStringResult(HostPage.CONSTR_TIMEOUTWARING, AjaxMessageType.TimeOut));
                }
                catch (Exception ex)
                {
                    sbJsonResult.Append(HostPage.GetJsonStringResult(ex.Message, AjaxMessageType.Error));
                }
                finally
                {
                    // Runs on success and failure alike, so every request that reaches the try
                    // gets exactly one reply.
                    this.ReturnJQueryAjaxResult(sbJsonResult.ToString());
                }
            }
        }
    }

}
