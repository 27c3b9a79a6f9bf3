/*
 * Plain holder for one uploaded file's name, save path and extension. Each property reads and
 * writes its backing field with no checks, so any value, null included, is kept as given.
 */
namespace POD.Admin.App.Base
{
    public class FileUpLoad
    {   
        /// <summary>
        /// 单文件上传类
        /// </summary>
        #region 定义类变量
        private string fileName;
        private string filepath;
        private string fileExtension;

        /// <summary>
        /// All three fields stay null until their setters are called.
        /// </summary>
        public FileUpLoad()
        { }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// 保存路径
        /// </summary>
        public string FilePath
        {
            get { return filepath; }
            set { filepath = value; }
        }

        /// <summary>
        /// 文件格式
        /// </summary>
        public string FileExtension
        {
            get { return fileExtension; }
            set { fileExtension = value; }
        }
        #endregion

    }
}
