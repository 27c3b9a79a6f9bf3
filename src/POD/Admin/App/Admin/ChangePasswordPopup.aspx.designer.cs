namespace POD.Admin.App.Admin
{
    public partial class ChangePasswordPopup
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.TextBox TxtOldPass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFVOldPass;
        protected global::System.Web.UI.WebControls.TextBox TxtNewPass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFVNewPass;
        protected global::System.Web.UI.WebControls.TextBox TxtConfirmNewpass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFVCompareNewPass;
        protected global::System.Web.UI.WebControls.CompareValidator CVConfirmNewPass;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
