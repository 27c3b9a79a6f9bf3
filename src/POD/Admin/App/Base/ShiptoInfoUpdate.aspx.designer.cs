namespace POD.Admin.App.Base
{
    public partial class ShiptoInfoUpdate
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.FileUpload FUExcel;
        protected global::System.Web.UI.WebControls.Button BtnUpload;
        protected global::System.Web.UI.WebControls.HiddenField HidFileName;
        protected global::System.Web.UI.WebControls.HiddenField HidUserID;
        protected global::System.Web.UI.WebControls.HiddenField HidIsUploadFile;
        protected global::System.Web.UI.WebControls.GridView GVImportInfo;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton BtnUpdate;
        protected global::System.Web.UI.WebControls.Button BtnBindImportInfo;
    }
}
