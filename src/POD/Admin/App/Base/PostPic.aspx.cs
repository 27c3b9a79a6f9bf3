/*
 * Streams an image file from disk to the browser, taking its path from the filepath query
 * parameter and serving it only when that path resolves inside the site's PicFile folder. The file
 * is read whole into memory, sent as image/jpeg with its file name, and the response is ended. A
 * missing or unreadable file gives a zero-length body, and other exceptions end the request
 * without output.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using POD.Admin.App.UI;
using Anole.Common;
using System.IO;
using System.Threading;

namespace POD.Admin.App.Base
{
    public partial class PostPic : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string picfile = Request.QueryString["filepath"];
                // The root gets exactly one trailing separator so the prefix test matches whole
                // folder names: with root C:\site\PicFile\, the path C:\site\PicFileOld\a.jpg
                // fails the check, while C:\site\PicFile\a.jpg passes.
                string picRoot = Server.MapPath("~/PicFile").TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // GetFullPath also collapses ".." segments, so a path that climbs out of the
                // folder no longer starts with the root and is not served.
                if (!Utils.IsEmptyString(picfile) && Path.GetFullPath(picfile).StartsWith(picRoot, StringComparison.OrdinalIgnoreCase))
                {
                    byte[] buffer = ReadFileFromDisk(picfile);
                    Response.Buffer = true;
                    Response.Clear();
                    Response.AppendHeader("Content-Disposition", "filename = \"" + Path.GetFileName(picfile) + "\"");
                    Response.ContentType = "image/jpeg";
                    Response.BinaryWrite(buffer);             
                    Response.Flush();
                    // Response.End raises ThreadAbortException, which the first catch below
                    // absorbs.
                    Response.End();            
                }                
            }
            catch (ThreadAbortException)
            {
                return;
            }
            catch (Exception)
            {
                return;
            }          
        }

        private byte[] ReadFileFromDisk(string fileName)
        {
            // A missing file and a failed read both give an empty array, so the page then sends
            // image headers with no bytes.
            if (System.IO.File.Exists(fileName))
            {
                try
                {
                    System.IO.FileStream myFile = System.IO.File.OpenRead(fileName);
                    byte[] img = this.ConvertStreamToByteBuffer(myFile);
                    myFile.Close();
                    return img;
                }
                catch(Exception)
                {
                    return new byte[] { };                    
                }                
            }
            else
            {
                return new byte[] { };                
            }
        }

        private byte[] ConvertStreamToByteBuffer(System.IO.Stream theStream)
        {
            int b;
            System.IO.MemoryStream tempStream = new System.IO.MemoryStream();
            // ReadByte returns -1 only at the end of the stream, so every byte up to that point is
            // copied.
            while ((b = theStream.ReadByte()) != -1)
            {
                tempStream.WriteByte((byte)b);
            }
            return tempStream.ToArray();
        }
    }
}
