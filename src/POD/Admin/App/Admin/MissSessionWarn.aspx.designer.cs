namespace POD.Admin.App.Admin
{
    public partial class MissSessionWarn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button BtnToLogon;
    }
}
