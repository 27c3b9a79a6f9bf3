/*
 * Shows a picture through PostPic.aspx and, when the query string carries a Shipmentid, lets the
 * user upload a replacement. The upload button re-reads Shipmentid and has UpLoadFile check the
 * file's extension and size, name it after the shipment and save it under a dated PicFile folder.
 * It then records the saved path through OrderApp.UpdatePicFile and points the image at it.
 * UpLoadFile reads the shipmentid field, so that field must be set before the call.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using Anole.Common;
using POD.Model;
using POD.BLL;


namespace POD.Admin.App.Base
{
    public class ViewPic : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected FileUpload FileUpload1;
        protected Button button2;
        protected Label Label1;
        protected HtmlImage ImgSigPic;

        /// <summary>
        /// A new page instance serves each request, so on postback this field is empty until
        /// button2_Click reads Shipmentid from the query string again.
        /// </summary>
        private string shipmentid = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string filePath =Request.QueryString["FilePath"];
                shipmentid = Request.QueryString["Shipmentid"];

                this.ImgSigPic.Src = "~/App/Base/PostPic.aspx?FilePath=" + filePath;

                // The upload controls are made visible only here, when a shipment is named.
                if (!string.IsNullOrEmpty(shipmentid))
                {
                    FileUpload1.Visible = true;
                    button2.Visible = true;
                    Label1.Visible = true;
                }
            }

        }

        /// <summary>
        /// 上传照片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void button2_Click(object sender, EventArgs e)
        {
            // flag stays -1 when UpLoadFile rejects the file, so neither message below overwrites
            // the rejection message it set.
            int flag = -1;
            shipmentid = Request.QueryString["Shipmentid"];

            if (string.IsNullOrEmpty(FileUpload1.FileName))
            {
                Label1.Text = "请选择上传图片";
            }
            else
            {
                if (!string.IsNullOrEmpty(shipmentid))
                {
                    // Month and day are not zero-padded, so month three yields the folder 3 rather
                    // than 03.
                    string filepath = "~/PicFile/" + DateTime.Now.Year + "/" + DateTime.Now.Month + "/" + DateTime.Now.Day + "/";

                    FileUpLoad fileUpLoad = this.UpLoadFile(FileUpload1.PostedFile, filepath, "", true);
                    if (fileUpLoad != null)
                        flag = new OrderApp().UpdatePicFile(fileUpLoad.FilePath, shipmentid);

                    if (flag > 0)
                    {
                        Label1.Text = "图片上传成功";
                        this.ImgSigPic.Src = "~/App/Base/PostPic.aspx?FilePath=" + fileUpLoad.FilePath;
                    }
                    else if (fileUpLoad != null)
                    {
                        Label1.Text = "图片上传失败！请联系管理员";
                    }
                }
            }
        }

        /// <summary>
        /// 文件上传方法
        /// </summary>
        /// <param name="InputFile">HttpPostedFile</param>
        /// <param name="filePath">文件存放路径</param>
        /// <param name="myfileName">要保存的文件名称</param>
        /// <param name="isRandom">是否重新起名</param>
        /// <returns>上传后文件名</returns>
        public FileUpLoad UpLoadFile(HttpPostedFile InputFile, string filePath, string myfileName, bool isRandom)
        {
            FileUpLoad fileUpLoad = new FileUpLoad();

            string fileName = Path.GetFileName(InputFile.FileName);
            string fileExtension = Path.GetExtension(fileName);

            if (!new[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp" }.Contains(fileExtension.ToLower()))
            {
                Label1.Text = "文件只能是 jpg、gif、png、bmp格式……";
                return null;
            }
            if (FileUpload1.PostedFile.ContentLength > 2097152)
            {
                Label1.Text = "上传文件的大小应小于2M！";
                return null;
            }

            // A non-empty myfileName replaces the client's name, and isRandom then overrides both;
            // only the extension taken from the uploaded name survives.
            if (myfileName != string.Empty) //使用传入的文件名
            {
                fileName = myfileName;
            }
            if (isRandom) //如果是true，重新起名
            {
                //重新起一个名字
                Random random = new Random();
                DateTime now = DateTime.Now;

                // Slashes in the shipment id become underscores so the name stays a single file
                // name instead of reaching into subfolders; for example A/1 becomes A_1.
                if (shipmentid.Contains('/'))
                    shipmentid = shipmentid.Replace('/', '_');
                if (shipmentid.Contains('\\'))
                    shipmentid = shipmentid.Replace('\\', '_');

                // Date parts are concatenated without padding, and the suffix random.Next(99) * 97
                // + 100 lies between 100 (0 × 97 + 100) and 9606 (98 × 97 + 100).
                string name = shipmentid + "_" + now.Year
                        + now.Month 
                        + now.Day 
                        + now.Hour 
                        + now.Minute 
                        + now.Second  
                        + Convert.ToString(random.Next(99) * 97 + 100);
                fileName = name + fileExtension;

            }

            //相对路径转换为绝对路径
            string path = HttpContext.Current.Request.MapPath(filePath);
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            if (!directoryInfo.Exists) //判断是否存在
            {
                directoryInfo.Create();
            }


            try
            {
                InputFile.SaveAs(path + fileName); //保存到指定的相对路径
                // FilePath holds the full physical path, which the caller stores against the
                // shipment and passes to PostPic.aspx.
                fileUpLoad.FilePath = path + fileName;
                fileUpLoad.FileExtension = fileExtension;
                fileUpLoad.FileName = fileName;
                
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message);
            }

            return fileUpLoad;
        }
    }
}
