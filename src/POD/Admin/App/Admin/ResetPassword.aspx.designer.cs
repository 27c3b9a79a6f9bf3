namespace POD.Admin.App.Admin
{
    public partial class ResetPassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.TextBox TxtNewPass;
        protected global::System.Web.UI.WebControls.Button BtnGeneratePWD;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
