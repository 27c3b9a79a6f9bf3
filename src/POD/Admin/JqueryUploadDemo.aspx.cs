/*
 * Saves audio files uploaded through a single-file and a multi-file NeatUpload control into the
 * Resources/Voices folder. Files with the same name are overwritten. Both handlers build the
 * target path through GetSavePath, whose ArgumentException is not caught here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Linq;
using Brettle.Web.NeatUpload;
using POD.Admin;

namespace POD.Admin
{
    public class JqueryUploadDemo : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected InputFile InputFile1;
        protected MultiFile MultiFile1;
        protected Button BtnUP;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void BtnUP_Click(object sender, EventArgs e)
        {
            if (InputFile1.HasFile)
            {
                string FileName = InputFile1.FileName;
                string SaveAsPath = GetSavePath(Server.MapPath("~/Resources/Voices"), FileName);
                InputFile1.MoveTo(SaveAsPath, MoveToOptions.Overwrite);
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (MultiFile1.Files.Length > 0)
            {
                // Files are moved one at a time. A rejected name stops the loop, and earlier files
                // stay saved.
                foreach (UploadedFile file in MultiFile1.Files)
                {
                    string SaveAsPath = GetSavePath(Server.MapPath("~/Resources/Voices"), file.FileName);
                    file.MoveTo(SaveAsPath, MoveToOptions.Overwrite);
                }
            }
        }

        private static string GetSavePath(string baseDir, string fileName)
        {
            // Keeps only the last part of the name, e.g. "dir\a.mp3" becomes "a.mp3". A null name
            // becomes empty and is rejected below.
            string name = Path.GetFileName(fileName ?? string.Empty);
            // The trailing separator makes the prefix check match only paths inside the folder,
            // not a sibling folder such as Voices2.
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(root, name));
            // Rejects an empty name, a path outside the folder, or any extension other than .wav,
            // .mp3 or .amr. Extensions are compared without regard to case.
            if (string.IsNullOrEmpty(name) || !fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                || !new[] { ".wav", ".mp3", ".amr" }.Contains(Path.GetExtension(name).ToLower()))
            {
                throw new ArgumentException("Invalid file name.", "fileName");
            }
            return fullPath;
        }
    }
}
