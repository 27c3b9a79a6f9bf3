namespace POD.Admin.App.Base
{
    public partial class VehicleToPopup
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label LabTitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.TextBox TxtLinceNum;
        protected global::System.Web.UI.WebControls.DropDownList DDLWarehouse;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
