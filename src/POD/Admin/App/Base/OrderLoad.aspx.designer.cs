namespace POD.Admin.App.Base
{
    public partial class OrderLoad
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel3;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.DropDownList DDLWarehouse;
        protected global::System.Web.UI.WebControls.DropDownList DDLProject;
        protected global::System.Web.UI.WebControls.TextBox TxtOrderNo;
        protected global::System.Web.UI.WebControls.TextBox TxtShipToAttentionto;
        protected global::System.Web.UI.WebControls.TextBox TxtShipToAddress;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TxtBeginDate;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TxtEndDate;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.UpdateProgress udProgress;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.HtmlControls.HtmlTable Tab_Orders;
        protected global::System.Web.UI.WebControls.DropDownList DDLPodUser;
        protected global::System.Web.UI.WebControls.GridView GVOrders;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidSelectIDStr;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidCurrentUser;
        protected global::System.Web.UI.WebControls.Button HidBtnRefresh;
    }
}
