namespace POD.Admin.App.Base
{
    public partial class QueryShipLoad
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.TextBox TxtLoadNo;
        protected global::System.Web.UI.WebControls.TextBox TxtDriverNo;
        protected global::System.Web.UI.WebControls.DropDownList DDLStatus;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TxtBeginDate;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TxtEndDate;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.GridView GVLoadInfo;
        protected global::Wuqi.Webdiyer.AspNetPager ANPager;
    }
}
