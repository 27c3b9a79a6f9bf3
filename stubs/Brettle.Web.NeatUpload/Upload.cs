// Stand-in for the Brettle.Web.NeatUpload controls (not served by NuGet): InputFile and MultiFile
// render plain file inputs and hand over the files posted with the form; UploadedFile saves one
// of them; ProgressBar renders nothing.
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Brettle.Web.NeatUpload
{
    public enum MoveToOptions
    {
        None = 0,
        Overwrite = 1
    }

    public class UploadedFile
    {
        private readonly HttpPostedFile posted;

        public UploadedFile(HttpPostedFile posted)
        {
            this.posted = posted;
        }

        public string FileName
        {
            get { return Path.GetFileName(posted.FileName); }
        }

        public void MoveTo(string path, MoveToOptions options)
        {
            if (File.Exists(path) && options != MoveToOptions.Overwrite)
                throw new IOException(path + " already exists");
            posted.SaveAs(path);
        }
    }

    public class InputFile : WebControl
    {
        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Input; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            if (Page.Form != null)
                Page.Form.Enctype = "multipart/form-data";
            base.OnPreRender(e);
        }

        protected UploadedFile[] PostedFiles
        {
            get
            {
                List<UploadedFile> files = new List<UploadedFile>();
                HttpFileCollection posted = Context.Request.Files;
                for (int i = 0; i < posted.Count; i++)
                {
                    if (posted.AllKeys[i] == UniqueID && posted[i].ContentLength > 0)
                        files.Add(new UploadedFile(posted[i]));
                }
                return files.ToArray();
            }
        }

        public bool HasFile
        {
            get { return PostedFiles.Length > 0; }
        }

        public string FileName
        {
            get { return HasFile ? PostedFiles[0].FileName : string.Empty; }
        }

        public void MoveTo(string path, MoveToOptions options)
        {
            PostedFiles[0].MoveTo(path, options);
        }
    }

    public class MultiFile : InputFile
    {
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute("multiple", "multiple");
            base.AddAttributesToRender(writer);
        }

        public UploadedFile[] Files
        {
            get { return PostedFiles; }
        }
    }

    public class ProgressBar : WebControl
    {
        /// <summary>
        /// This stub writes no markup, unlike NeatUpload's ProgressBar, which shows the progress of
        /// an upload.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
