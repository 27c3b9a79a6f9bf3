/*
 * Upload page for voice recordings. The button handler requires at least one file in the
 * NeatUpload multi-file control and rejects the whole batch if any extension is not wav, mp3 or
 * amr. It then moves each file into Resources/Voices and reports success or the exception message
 * in the message bar.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Brettle.Web.NeatUpload;
using System.IO;
using System.Linq;
using POD.Admin.App.UI;

namespace POD.Admin.App.Base
{
    public partial class UploadVoice : HostPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

            }
            catch (MissSessionException)
            {
                string toLogonURL = HttpUtility.HtmlEncode(HostPage.GetRootPath() + "/App/Admin/MissSessionWarn.aspx");
                Response.Redirect(toLogonURL);
            }
            catch (System.Threading.ThreadAbortException) { }
            catch (Exception)
            {
                throw;
            }
        }

        protected void BtnUpload_Click(object sender, EventArgs e)
        {

            try
            {
                if (this.MFVoice.Files.Length < 1)
                    throw new Exception("请选择要上传的文件！");
                if (this.MFVoice.Files.Length > 0)
                {
                    UploadedFile[] ufiles = this.MFVoice.Files;
                    // Extensions are lowercased first, so .MP3 passes. Every file is checked
                    // before any move, so one bad file stops the batch with nothing saved.
                    if (ufiles.Any(u => !new[] { ".wav", ".mp3", ".amr" }.Contains(Path.GetExtension(u.FileName).ToLower())))
                        throw new Exception("录音文件只能是 wav、mp3、amr 格式！");
                    foreach (UploadedFile ufile in ufiles)
                    {
                        // Only the last segment of the client's file name is kept, and Overwrite
                        // replaces an existing recording with the same name.
                        string savePath = Path.Combine(Server.MapPath("~/Resources/Voices"), Path.GetFileName(ufile.FileName));
                        ufile.MoveTo(savePath, MoveToOptions.Overwrite);
                    }
                }
                this.SetMessage(this.MessageBar, "上传成功！", HostPage.MessageType.Info);
            }
            catch (Exception ex)
            {
                this.SetMessage(this.MessageBar, ex.Message, HostPage.MessageType.Error);
            }
        }
    }
}
