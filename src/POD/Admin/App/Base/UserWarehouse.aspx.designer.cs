namespace POD.Admin.App.Base
{
    public partial class UserWarehouse
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.CheckBoxList CBLWarehouse;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
