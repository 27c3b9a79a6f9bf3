namespace POD.Admin.App.Base
{
    public partial class UserProject
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.CheckBoxList CBLProject;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
