/*
 * Ajax endpoint that runs only when the request carries userid, filename and type. It resolves the
 * file name inside the application's Temp folder and either imports or updates ship-to data for
 * that user through BaseApp. Success, lost session and other errors each produce a JSON reply with
 * their own message type. The reply is written in the finally block, so a failure still gets an
 * answer.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;
using POD.Admin.App.UI;
using POD.BLL;

namespace POD.Admin.App.Base.Ajax
{
    public partial class UpdateShipToAjax : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ClearCache();
            if (!this.IsPostBack)
            {
                StringBuilder resultSb = new StringBuilder();
                try
                {
                    // If any of the three is missing, nothing is appended and the reply body is
                    // empty.
                    if (Request["userid"] != null && Request["filename"] != null && Request["type"] != null)
                    {
                        var filename = this.f("filename");
                        var type = this.f("type");
                        var userid = this.f("userid");
                        string tempDir = Path.GetFullPath(HttpRuntime.AppDomainAppPath + "Temp\\");
                        // GetFullPath collapses .. segments, and Path.Combine keeps a rooted
                        // filename as is, so "..\\web.config" or "C:\\x" resolves outside Temp and
                        // fails the prefix check. Because tempDir ends in a separator, a sibling
                        // folder such as TempOld does not pass either.
                        string filepath = Path.GetFullPath(Path.Combine(tempDir, filename));
                        if (!filepath.StartsWith(tempDir, StringComparison.OrdinalIgnoreCase))
                            throw new Exception("文件名无效！");

                        var bll = new BaseApp();
                        // The update case receives only the bare file name, while import gets the
                        // full path. Any other type matches no case and still reports OK, and a
                        // non-numeric userid makes int.Parse throw, which is reported as an Error.
                        switch (type)
                        {
                            case "import":
                                bll.ImportShiptoInfo(int.Parse(userid), filepath);
                                break;
                            case "update":
                                bll.UpdateShipToInfo(int.Parse(userid), Path.GetFileName(filepath));
                                break;
                        }

                        resultSb.Append(HostPage.GetJsonStringResult("OK", HostPage.AjaxMessageType.Info));
                    }
                }
                catch (MissSessionException)
                {
                    // This catch sits before the general one, so a lost session is reported with
                    // the TimeOut type rather than as an Error.
                    resultSb.Append(HostPage.GetJsonStringResult(HostPage.CONSTR_TIMEOUTWARING, HostPage.AjaxMessageType.TimeOut));
                }
                catch (Exception ex)
                {
                    resultSb.Append(HostPage.GetJsonStringResult(ex.Message, HostPage.AjaxMessageType.Error));
                }
                finally
                {
                    this.ReturnJQueryAjaxResult(resultSb.ToString());
                }

            }
        }
    }
}
