namespace POD.Admin.App.Admin
{
    public partial class ChangePassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFVUserName;
        protected global::System.Web.UI.WebControls.TextBox TxtPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFVPwd;
        protected global::System.Web.UI.WebControls.TextBox TxtNewPassword;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFVNewPwd;
        protected global::System.Web.UI.WebControls.TextBox TxtConfirmNewPass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RFVCompareNewPass;
        protected global::System.Web.UI.WebControls.CompareValidator CVConfirmNewPass;
        protected global::System.Web.UI.WebControls.Button BtnConfirm;
    }
}
