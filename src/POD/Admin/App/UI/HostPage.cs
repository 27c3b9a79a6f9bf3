/*
 * Base page for the admin screens. It supplies message display in a page element, client-side
 * alert, confirm and redirect scripts, artDialog popups, JSON result strings for jQuery calls,
 * request-parameter readers, current-user lookups and file download helpers. Derived pages call
 * these from their event handlers. The script helpers register under fixed keys, so the first
 * registration of a key in a request wins and later ones with the same key are dropped. Render is
 * overridden so that once a handler has called Response.End, nothing more is written into a
 * download.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using log4net;
using System.IO;
using POD.Model;
using System.Drawing.Imaging;

namespace POD.Admin.App.UI
{
    public class HostPage : System.Web.UI.Page
    {
        /// <summary>
        /// Selects SetMessage's CSS class. TimeOut and VcodeError have no case there, so they leave
        /// the class attribute as it was.
        /// </summary>
        public enum MessageType
        {
            Error = 0,
            Info = 1,
            Warning = 2,
            Help = 3,
            TimeOut = 4,
            VcodeError = 5
        }

        /// <summary>
        /// Maps to the result string of the JSON helpers: Info to "success", Error to "error",
        /// TimeOut to "timeout" and VcodeError to "vcodeerror". Warning and Help fall through and
        /// give an empty result.
        /// </summary>
        public enum AjaxMessageType
        {
            Error = 0,
            Info = 1,
            Warning = 2,
            Help = 3,
            TimeOut = 4,
            VcodeError = 5
        }

        /// <summary>
        /// Decides whether GetJsonResult writes info as a quoted string or as raw list content
        /// inside brackets.
        /// </summary>
        public enum JsonResultType
        {
            String=0,
            List=1
        }

        /// <summary>
        /// Picks the ShowArtMessage icon: Success gives succeed, Notice gives warning and Fail
        /// gives error.
        /// </summary>
        public enum TopMessageType
        {
            Notice = 0,
            Success = 1,
            Fail = 2
        }

        public const string CONSTR_TIMEOUTWARING = "由于您长时间没有操作，登录信息已丢失，请重新登录后操作！";

        /// <summary>
        /// Response.End()之后不再输出页面：Mono下被catch捕获的中止有时未及时重新抛出，页面会接着输出到导出文件之后
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // AbortRequested is one bit of the ThreadState flags, so it is tested with a mask
            // rather than ==, since other bits such as Background can be set at the same time.
            if ((System.Threading.Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) == 0)
                base.Render(writer);
        }
       
        /// <summary>
        /// 记录日志文本
        /// </summary>
        /// <param name="ex"></param>
        protected void LogException(Exception ex)
        {
            // The logger name is the full request URL, so each distinct URL, query string
            // included, gets its own logger name.
            ILog log = LogManager.GetLogger(this.Page.Request.Url.ToString());
            log.Error(null, ex);
        }

        public void ClearCache()
        {
            Response.Buffer = true;
            Response.ExpiresAbsolute = System.DateTime.Now.AddSeconds(-1);
            Response.Expires = 0;
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "No-Cache");
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
        }

        public static int GetCurrentID()
        {
            // Each of these user lookups reads one field of the UserSession returned by
            // Profile.GetProfile on every call, and nothing is cached here.
            UserSession userSession = Profile.GetProfile();
            return userSession.ID;
        }

        public static string GetCurrentUserID()
        {
            UserSession userSession = Profile.GetProfile();
            return userSession.UserID;
        }

        public static string GetCurrentUserRole()
        {
            UserSession userSession = Profile.GetProfile();
            return userSession.UserRole;
        }

        public static string GetCurrentUserType()
        {
            UserSession userSession = Profile.GetProfile();
            return userSession.UserType;
        }

        /// <summary>
        /// 设置提示消息所属C#
        /// </summary>
        /// <param name="Message"></param>
        /// <param name="msg"></param>
        /// <param name="msgtype"></param>
        public void SetMessage(HtmlGenericControl Message,string msg, MessageType msgtype)
        {
            Message.Visible = true;
            // The message is set as InnerHtml, so it is rendered as markup, not as plain text.
            Message.InnerHtml = msg;
            switch (msgtype)
            {
                case MessageType.Warning:
                    Message.Attributes.Add("class", "MessageBarWarning");
                    break;
                case MessageType.Info:
                    Message.Attributes.Add("class", "MessageBarInfo");
                    break;
                case MessageType.Help:
                    Message.Attributes.Add("class", "MessageBarHelp");
                    break;
                case MessageType.Error:
                    Message.Attributes.Add("class", "MessageBarError");
                    break;
            }
        }

        /// <summary>
        /// Ajax-弹出消息
        /// </summary>
        /// <param name="page"></param>
        /// <param name="message"></param>
        public static void ShowMessage(Page page, string message)
        {
            // Both Page overloads go through Show and ClientScript, which reach the browser only
            // on a full page render. The Control overloads use ScriptManager, so the alert also
            // fires after an UpdatePanel partial postback.
            Show(page, message);
        }

        /// <summary>
        /// Ajax-弹出消息
        /// </summary>
        /// <param name="page"></param>
        /// <param name="message"></param>
        /// <param name="result"></param>
        public static void ShowMessage(Page page, string message,bool result)
        {
            Show(page, message);
        }

        /// <summary>
        /// Ajax-弹出消息
        /// </summary>
        /// <param name="control"></param>
        /// <param name="page"></param>
        /// <param name="message"></param>
        public static void ShowMessage(Control control, Page page, string message)
        {
            // JavaScriptStringEncode escapes quotes and line breaks so the message can sit inside
            // the single-quoted alert argument.
            string scriptblock = "alert('" + HttpUtility.JavaScriptStringEncode(message.ToString()) + "');";
            ScriptManager.RegisterClientScriptBlock(control, page.GetType(), "message", scriptblock, true);
        }

        /// <summary>
        /// Ajax-弹出消息
        /// </summary>
        /// <param name="control"></param>
        /// <param name="page"></param>
        /// <param name="message"></param>
        /// <param name="result"></param>
        public static void ShowMessage(Control control, Page page, string message, bool result)
        {
            string scriptblock =  "alert('" + HttpUtility.JavaScriptStringEncode(message.ToString()) + "');";
            ScriptManager.RegisterClientScriptBlock(control, page.GetType(), "message", scriptblock, true);
        }

        public static void Show(Page page, string msg)
        {
            string scriptblock = "alert('" + HttpUtility.JavaScriptStringEncode(msg.ToString()) + "');";
            // Show, ShowAndClose, ShowAndRedirect, Redirect and ResponseScript all register with
            // the page type and the key "message". If two of them run in one request, only the
            // first script is emitted.
            page.ClientScript.RegisterClientScriptBlock(page.GetType(),"message", scriptblock,true);
        }

        /// <summary>
        /// 弹出消息，并在确认消息窗口后关闭当前页面
        /// </summary>
        /// <param name="page"></param>
        /// <param name="msg"></param>
        public static void ShowAndClose(Page page, string msg)
        {
            // alert blocks, so window.close runs only after the user dismisses the message.
            string scriptblock = "alert('" + HttpUtility.JavaScriptStringEncode(msg.ToString()) + "');window.close();";
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "message", scriptblock, true);
        }

        /// <summary>
        /// 付加确认提示信息
        /// </summary>
        /// <param name="Control"></param>
        /// <param name="msg"></param>
        public static void ShowConfirm(WebControl Control, string msg)
        {   
            //按确定：返回true，按取消：返回false
            Control.Attributes.Add("onclick", "return confirm('" + HttpUtility.JavaScriptStringEncode(msg) + "');");
        }

        /// <summary>
        /// 显示消息提示对话框，并进行页面跳转
        /// </summary>
        /// <param name="page">当前页面指针，一般为this</param>
        /// <param name="msg">提示信息</param>
        /// <param name="url">跳转的目标URL</param>
        public static void ShowAndRedirect(Page page, string msg, string url)
        {
            StringBuilder Builder = new StringBuilder();
            Builder.AppendFormat("alert('{0}');", HttpUtility.JavaScriptStringEncode(msg));
            // The navigation comes after the alert, so the user sees the message before the page
            // changes.
            Builder.AppendFormat("location.href='{0}';", url);
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "message", Builder.ToString(), true);
        }

        /// <summary>
        /// 当session过期时，跳转方法
        /// </summary>
        /// <param name="page">当前页面指针，一般为this</param>
        /// <param name="url">跳转的目标URL</param>
        public static void Redirect(Page page, string url)
        {
            StringBuilder Builder = new StringBuilder();
            // top.location replaces the whole window rather than just the frame holding this page,
            // so a lost session leaves any frameset entirely.
            Builder.AppendFormat("top.location.href='{0}';", url);
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "message", Builder.ToString(), true);
        }

        /// <summary>
        /// 输出javascript脚本
        /// </summary>
        /// <param name="page"></param>
        /// <param name="script"></param>
        public static void ResponseScript(Page page, string script)
        {
            // The script must be bare JavaScript, because the true flag makes the registration add
            // the script tags.
            page.ClientScript.RegisterClientScriptBlock(page.GetType(), "message", script, true);   
        }

        /// <summary>
        /// 打开模式窗口，刷新父页面
        /// </summary>
        /// <param name="tarUrl"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void ShowModalDialog(string tarUrl, int width, int height)
        {
            // This overload always refreshes the parent after the dialog closes.
            ShowModalDialog(tarUrl, width, height, true);
        }

        public void ShowModalDialog(string tarUrl, int width, int height, bool refreshParent)
        {
            string openscript;
            if (refreshParent)
            {
                // showModalDialog blocks until the dialog closes, so the following submit of the
                // first form posts this page back only once the dialog is done. tarUrl is appended
                // directly to GetRootPath, so it needs its own leading slash.
                openscript = "<script language=\"javascript\">window.showModalDialog(\"" + GetRootPath() + tarUrl + "\",\"\",\"dialogWidth=" + width.ToString() + "px;dialogHeight=" + height.ToString() + "px;status=no;help=no\");self.window.document.forms(0).submit();</script>";
            }
            else
            {
                openscript = "<script language=\"javascript\">window.showModalDialog(\"" + GetRootPath() + tarUrl + "\",\"\",\"dialogWidth=" + width.ToString() + "px;dialogHeight=" + height.ToString() + "px;status=no;help=no\");</script>";
            }
            // The key includes the URL, so dialogs for different targets can be registered in one
            // request. The script already carries its tags, hence false.
            ClientScript.RegisterClientScriptBlock(this.GetType(), "Open_" + tarUrl, openscript, false);
        }
        public void CloseModalDialog()
        {
            // The three CloseModalDialog overloads and the artDialog close and return helpers
            // share the CloseScript key and check it first, so only the first close script in a
            // request is kept.
            if (!ClientScript.IsStartupScriptRegistered("CloseScript"))
            {
                string script = "<script language=\"javascript\">self.close();</script>";
                ClientScript.RegisterStartupScript(this.GetType(), "CloseScript", script);
            }
        }

        public void CloseModalDialog(bool tag)
        {
            if (!ClientScript.IsStartupScriptRegistered("CloseScript"))
            {
                // bool.ToString gives "True" or "False", so the opener receives that capitalised
                // string as returnValue.
                string script = "<script language=\"javascript\">window.returnValue = \"" + tag.ToString() + "\";self.close();</script>";
                ClientScript.RegisterStartupScript(this.GetType(), "CloseScript", script);
            }
        }

        public void CloseModalDialog(string result)
        {
            string script;
            if (!ClientScript.IsStartupScriptRegistered("CloseScript"))
            {
                script = "<script language=\"javascript\">window.returnValue = \"" + result + "\";self.close();</script>";
                ClientScript.RegisterStartupScript(this.GetType(), "CloseScript", script);
            }
        }

        public static string GetRootPath()
        {
            string DomainName =  GetAppSettings("DomainName");
            // A missing or empty DomainName setting yields "", so paths such as
            // "/App/Admin/MissSessionWarn.aspx" stay site-relative. Otherwise they are prefixed
            // with the configured value.
            return Anole.Common.Utils.IsEmptyString(DomainName) ? "" : DomainName;
        }

        protected string g(string s)
        {
            // Request[s] looks in the query string, then form, cookies and server variables, so
            // the value can come from any of them. A null or empty value gives "".
            if (Request[s] != null && Request[s].Length > 0)
            {
                return Request[s];
            }
            return string.Empty;
        }
        protected string gb2312(string s)
        {
            if (Request[s] != null && Request[s].Length > 0)
            {
                // Presence is tested with Request[s], but the value is re-parsed from the raw URL
                // query with GB2312 decoding, so GB2312 percent-encoded bytes in the URL decode to
                // the intended characters.
                return HttpUtility.ParseQueryString(Request.Url.Query, Encoding.GetEncoding("GB2312"))[s];
            }
            return string.Empty;
        }
        protected string q(string s)
        {
            // Reads the query string only, and an absent or empty value gives "".
            if (Request.QueryString[s] != null && Request.QueryString[s] != "")
            {
                return Request.QueryString[s];
            }
            return string.Empty;
        }
        protected string f(string s)
        {
            // Reads the posted form only; an absent field gives "", and an empty posted value is
            // returned as it is.
            if (Request.Form[s] == null)
            {
                return string.Empty;
            }
            return Request.Form[s];
        }


        /// <summary>
        /// Builds a JavaScript object literal with unquoted keys and single-quoted values rather
        /// than strict JSON. For example, (String, "ok", "done", Info) gives {result:
        /// 'success',info:'ok',msg:'done'}, and with List an info of "1,2" becomes info:[1,2].
        /// </summary>
        public static string GetJsonResult(JsonResultType type,string info,string otherinfo, AjaxMessageType msgtype)
        {
            string msg="";
            switch (msgtype)
            {
                case AjaxMessageType.Info:
                    msg = "success";
                    break;
                case AjaxMessageType.Error:
                    msg = "error";
                    break;
                case AjaxMessageType.TimeOut:
                    msg = "timeout";
                    break;
                case AjaxMessageType.VcodeError:
                    msg = "vcodeerror";
                    break;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("{result: '"+msg+"',");
            switch (type)
            {
                case JsonResultType.String:
                    sb.Append("info:'" + info + "',");
                    break;
                case JsonResultType.List:
                    sb.Append("info:[" + info + "],");
                    break;
            }            
            sb.Append("msg:'" + otherinfo + "'}");
            return sb.ToString();
        }

        /// <summary>
        /// 返回jQuery Ajax结果,类型为字符串类型
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static string GetJsonStringResult(string info, AjaxMessageType msgtype)
        {
            string msg = "";
            switch (msgtype)
            {
                case AjaxMessageType.Info:
                    msg = "success";
                    break;
                case AjaxMessageType.Error:
                    msg = "error";
                    break;
                case AjaxMessageType.TimeOut:
                    msg = "timeout";
                    break;
                case AjaxMessageType.VcodeError:
                    msg = "vcodeerror";
                    break;
            }
            // Produces strict JSON with quoted keys and an escaped info value. For example, info
            // a"b with Error gives {"result": "error","info":"a\"b"}.
            return "{\"result\": \"" + msg + "\",\"info\":\"" + HttpUtility.JavaScriptStringEncode(info) + "\"}";
        }

        /// <summary>
        /// 返回jQuery Ajax结果,类型为List类型
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public static string GetJsonListResult(string info, AjaxMessageType msgtype)
        {
            string msg = "";
            switch (msgtype)
            {
                case AjaxMessageType.Info:
                    msg = "success";
                    break;
                case AjaxMessageType.Error:
                    msg = "error";
                    break;
                case AjaxMessageType.TimeOut:
                    msg = "timeout";
                    break;
                case AjaxMessageType.VcodeError:
                    msg = "vcodeerror";
                    break;
            }
            // info must already be comma-separated JSON values, because it is placed between the
            // brackets as it is. For example, "1,2" with Info gives {"result":
            // "success","info":[1,2]}.
            return "{\"result\": \"" + msg + "\",\"info\":[" + info + "]}";
        }

        /// <summary>
        /// 响应jQuery Ajax提交的请求 
        /// </summary>
        /// <param name="result"></param>
        public void ReturnJQueryAjaxResult(string result)
        {
            Response.ContentType = "application/json";
            Response.Write(result);
            // Response.End raises ThreadAbortException, so code after this call in the handler
            // does not run. Render then skips the page markup, leaving only the JSON in the body.
            Response.End();            
        }

        #region artDialog对话框

        public void ShowArtMessage(string msg,TopMessageType msgtype,int second,bool islock)
        {
            if (!ClientScript.IsStartupScriptRegistered("ShowArtMessage"))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GetArtDialog());
                string icon = "";
                switch (msgtype)
                {
                    case TopMessageType.Success:
                        icon = "succeed";
                        break;
                    case TopMessageType.Notice:
                        icon = "warning";
                        break;
                    case TopMessageType.Fail:
                        icon = "error";
                        break;
                }
                // A new GUID id makes each message a separate dialog. islock is lowercased into a
                // JavaScript true or false, and time(second) is applied to the dialog that was
                // just opened.
                string script = "artobj.dialog.through({ id: '" + Guid.NewGuid() + "', lock: " + islock.ToString().ToLower() + ", icon: '" + icon + "', title: false, content: '" + HttpUtility.JavaScriptStringEncode(msg) + "' }).time(" + second + ");";
                // artobj stays null when no window in the chain has art loaded, and this guard
                // then skips the call.
                sb.Append("if (artobj != null) { " + script + " }");
                // GetArtDialog opened the script tag, so the closing tag is added here, and the
                // three-argument RegisterStartupScript adds no tags of its own.
                sb.Append("</script>");
                ClientScript.RegisterStartupScript(this.GetType(), "ShowArtMessage", sb.ToString());
            }
        }

        /// <summary>
        /// 弹出artmassage
        /// </summary>
        /// <param name="msg"></param>
        public void ShowArtAlert(string msg)
        {
            if (!ClientScript.IsStartupScriptRegistered("AlertScript"))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GetArtDialog());
                sb.Append("if (artobj != null) { artobj.dialog.alert('" + HttpUtility.JavaScriptStringEncode(msg) + "'); }");
                sb.Append("</script>");
                ClientScript.RegisterStartupScript(this.GetType(), "AlertScript", sb.ToString());
            }
        }

        /// <summary>
        /// 获取防止跨框架访问代码
        /// </summary>
        /// <returns></returns>
        private StringBuilder GetArtDialog()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language=\"javascript\">");
            sb.Append("var artobj = null;");
            // The lookup order is this window, then its parent, then the top window, so a page
            // inside an iframe uses the dialog library of the nearest window that has it.
            sb.Append("if (window.art == null)");
            sb.Append("{");
            sb.Append("   if (window.parent.art == null)");
            sb.Append("   {");
            sb.Append("      if (window.top.art == null)");
            sb.Append("      {");
            sb.Append("      }");
            sb.Append("      else { artobj = window.top.art; }");
            sb.Append("   }");
            sb.Append("   else { artobj = window.parent.art; }");
            sb.Append("}");
            sb.Append("else { artobj = window.art; }");
            // The returned script is left open, and each caller appends its own code followed by
            // </script>.
            return sb;            
        }
                
        public void CloseArtDialog()
        {
            if (!ClientScript.IsStartupScriptRegistered("CloseScript"))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GetArtDialog());
                sb.Append("if (artobj != null) { artobj.dialog.close(); }");
                sb.Append("</script>");
                ClientScript.RegisterStartupScript(this.GetType(), "CloseScript", sb.ToString());
            }
        }

        /// <summary>
        /// 延期关闭消息对话框
        /// </summary>
        /// <param name="delaytime"></param>
        public void DelayCloseArtDialog(int delaytime,string msg)
        {
            if (!ClientScript.IsStartupScriptRegistered("CloseScript"))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GetArtDialog());
                // Opens a new dialog showing msg that closes itself after delaytime, rather than
                // closing an existing one, although it still uses the CloseScript key.
                sb.Append("if (artobj != null) { artobj.dialog({time: "+delaytime+",content: '"+HttpUtility.JavaScriptStringEncode(msg)+"'}); }");
                sb.Append("</script>");
                ClientScript.RegisterStartupScript(this.GetType(), "CloseScript", sb.ToString());
            }
        }

              
        public void CloseArtDialog(string dialogid)
        {
            if (!ClientScript.IsStartupScriptRegistered("CloseScript"))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GetArtDialog());
                // Finds the dialog by id in artDialog.list and closes only that one.
                sb.Append("if (artobj != null) { artobj.artDialog.list['" + dialogid + "'].close();  }");
                sb.Append("</script>");
                ClientScript.RegisterStartupScript(this.GetType(), "CloseScript", sb.ToString());
            }
        }


        /// <summary>
        /// 关闭artDialog对话框 and return value
        /// </summary>
        public void ReturnArtDialog(string data)
        {
            if (!ClientScript.IsStartupScriptRegistered("CloseScript"))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GetArtDialog());
                // The value is stored under the name result on the dialog before it closes.
                sb.Append("if (artobj != null) { artobj.dialog.data('result', '" + data + "'); artobj.dialog.close();}");
                sb.Append("</script>");
                ClientScript.RegisterStartupScript(this.GetType(), "CloseScript", sb.ToString());
            }
        }

        public void ReturnArtDialog(string dialogid, string data)
        {
            if (!ClientScript.IsStartupScriptRegistered("CloseScript"))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GetArtDialog());
                // The doubled braces are literal braces in string.Format; {0} is the data and {1}
                // the dialog id.
                sb.Append(string.Format("if (artobj != null) {{ artobj.artDialog.data('result', '{0}'); artobj.artDialog.list['{1}'].close();  }}",data,dialogid));
                sb.Append("</script>");
                ClientScript.RegisterStartupScript(this.GetType(), "CloseScript", sb.ToString());
            }
        }

        #endregion

        /// <summary>
        /// 把字符串输出为文本文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="content"></param>
        public void DownloadTxtFile(string fileName, string content)
        {
            // MapPath of a bare relative name resolves against the current request's folder, so
            // the temporary file is created there, written as GB2312, read back into memory and
            // deleted before anything is sent.
            string TmpFile = Server.MapPath(Path.GetRandomFileName() + ".txt");
            using (StreamWriter sw = new StreamWriter(TmpFile,false, System.Text.Encoding.GetEncoding("gb2312")))
            {
                // WriteLine adds a line break after the content, so the download always ends with
                // one.
                sw.WriteLine(content);
                sw.Close();
            }
            FileStream sr = System.IO.File.Open(TmpFile, FileMode.Open);
            byte[] b = new byte[sr.Length];
            sr.Read(b, 0, Convert.ToInt32(sr.Length));
            sr.Close();
            System.IO.File.Delete(TmpFile);
            // The file name header depends on the browser: Internet Explorer gets UTF-8
            // percent-encoding through ToHexString, Firefox gets the raw name in quotes, and any
            // other browser gets the raw name unquoted.
            if (Request.UserAgent.ToLower().IndexOf("msie") > -1)
            {
                fileName = ToHexString(fileName);
                Response.AddHeader("Content-disposition", "attachment; filename=" + fileName); //以附件形式输出   
            }
            else if (Request.UserAgent.ToLower().IndexOf("firefox") > -1)
            {
                Response.AddHeader("Content-Disposition", "attachment;filename=\"" + fileName + "\"");
            }
            else
            {
                Response.AddHeader("Content-Disposition", "attachment;filename=" + fileName);
            }
            Response.ContentType = "application/octet-stream";
            Response.BinaryWrite(b);
            Response.End();
        }

        /// <summary>
        /// 根据文件路径下载文件
        /// </summary>
        /// <param name="filepath"></param>
        public void DownloadFile(string filepath)
        {
            // Works on HttpContext.Current.Response, the same response this page writes to during
            // a request.
            System.Web.HttpContext.Current.Response.ContentType = "application/ms-download";
            FileInfo fi = new System.IO.FileInfo(filepath);
            System.Web.HttpContext.Current.Response.Clear();
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "application/octet-stream");
            System.Web.HttpContext.Current.Response.Charset = "utf-8";
            // The name is URL-encoded as UTF-8 so non-ASCII characters survive in the header, and
            // Content-Length is taken from the file size on disk.
            System.Web.HttpContext.Current.Response.AddHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fi.Name, System.Text.Encoding.UTF8));
            System.Web.HttpContext.Current.Response.AddHeader("Content-Length", fi.Length.ToString());
            System.Web.HttpContext.Current.Response.WriteFile(fi.FullName);
            System.Web.HttpContext.Current.Response.Flush();
            System.Web.HttpContext.Current.Response.Clear();
            System.Web.HttpContext.Current.Response.End();
        }

        public void CreateAndDownloadFile(string fullpath,string content)
        {
            // Only a missing file is created with content. An existing file is served unchanged
            // and content is ignored.
            if (!File.Exists(fullpath))
            {
                FileStream fs = new FileStream(fullpath, FileMode.Create, FileAccess.Write);//创建写入文件 
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine(content);
                sw.Close();
                fs.Close();
            }
            DownloadFile(fullpath);
        }


        /// <summary>
        /// Percent-encodes a file name. Letters, digits and $-_.+!*'(),@=&amp; stay as they are,
        /// and every other character becomes its UTF-8 bytes in lowercase hex: "a b" gives "a%20b",
        /// and 中 gives "%e4%b8%ad".
        /// </summary>
        public static string ToHexString(string s)
        {
            char[] chars = s.ToCharArray();
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < chars.Length; i++)
            {
                if (NeedToEncode(chars[i]))
                {
                    builder.Append(ToHexString(chars[i]));
                }
                else
                {
                    builder.Append(chars[i]);
                }
            }
            return builder.ToString();
        }

        private static bool NeedToEncode(char chr)
        {
            string reservedChars = "$-_.+!*'(),@=&";
            // This test comes first, so non-ASCII letters such as 中 are encoded even though
            // IsLetterOrDigit would accept them.
            if (chr > 127)
                return true;
            if (char.IsLetterOrDigit(chr) || reservedChars.IndexOf(chr) >= 0)
                return false;
            return true;
        }

        private static string ToHexString(char chr)
        {
            UTF8Encoding utf8 = new UTF8Encoding();
            byte[] encodedBytes = utf8.GetBytes(chr.ToString());
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < encodedBytes.Length; i++)
            {
                // Convert.ToString with base 16 writes lowercase hex, so byte 0xE4 becomes "%e4".
                builder.AppendFormat("%{0}", Convert.ToString(encodedBytes[i], 16));
            }
            return builder.ToString();
        }

        /**
       * 获取web.Config.Config.Settins中对应键的值
       * @param key
       * @return
       */
        public static string GetAppSettings(string key)
        {
            // Returns null when the key is absent from appSettings.
            return ConfigurationManager.AppSettings[key];
        }
    }
}
