namespace POD.Admin.App.Base
{
    public partial class ShipToManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.GridView GVShipTo;
        protected global::Wuqi.Webdiyer.AspNetPager ANPager;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidShipToID;
        protected global::System.Web.UI.WebControls.Button HidBtnRemove;
    }
}
