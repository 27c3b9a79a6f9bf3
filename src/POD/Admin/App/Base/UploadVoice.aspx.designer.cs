namespace POD.Admin.App.Base
{
    public partial class UploadVoice
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::Brettle.Web.NeatUpload.ProgressBar ProgressBar;
        protected global::Brettle.Web.NeatUpload.MultiFile MFVoice;
        protected global::System.Web.UI.WebControls.Button BtnUpload;
    }
}
