namespace POD.Admin.App.Base
{
    public partial class VTDRManager
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.TextBox TxtUserID;
        protected global::System.Web.UI.WebControls.TextBox TxtLicenseNumber;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TxtBeginDate;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TxtEndDate;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.WebControls.Button BtnExport;
        protected global::System.Web.UI.UpdateProgress udProgress;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.GridView GVRecords;
    }
}
