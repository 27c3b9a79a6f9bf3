namespace POD.Admin.App.Base
{
    public partial class UserPopup
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label LabTitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.TextBox TxtUserID;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_pwd;
        protected global::System.Web.UI.WebControls.TextBox TxtPWD;
        protected global::System.Web.UI.WebControls.Button BtnGeneratePWD;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr_pwd_tip;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::System.Web.UI.WebControls.RadioButtonList RBLStatus;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TD_Admin;
        protected global::System.Web.UI.WebControls.DropDownList DDLUserType;
        protected global::System.Web.UI.WebControls.DropDownList DDLRole;
        protected global::System.Web.UI.WebControls.TextBox TxtRemark;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
