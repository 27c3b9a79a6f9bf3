namespace POD.Admin.App.Base
{
    public partial class UserManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.TextBox TxtUserID;
        protected global::System.Web.UI.WebControls.DropDownList DDLUserType;
        protected global::System.Web.UI.WebControls.DropDownList DDLWarehouse;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.UpdateProgress udProgress;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.GridView GVUser;
        protected global::Wuqi.Webdiyer.AspNetPager ANPager;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidUserID;
        protected global::System.Web.UI.WebControls.Button HidBtnRemove;
    }
}
