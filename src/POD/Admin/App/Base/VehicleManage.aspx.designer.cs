namespace POD.Admin.App.Base
{
    public partial class VehicleManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.DropDownList DDLWarehouse;
        protected global::System.Web.UI.WebControls.TextBox TxtVehicleID;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.GridView GVehicle;
        protected global::Wuqi.Webdiyer.AspNetPager ANPager;
        protected global::System.Web.UI.WebControls.HiddenField HidVehToID;
        protected global::System.Web.UI.WebControls.Button HidBtnRemove;
    }
}
