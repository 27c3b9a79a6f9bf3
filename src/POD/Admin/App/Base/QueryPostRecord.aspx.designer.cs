namespace POD.Admin.App.Base
{
    public partial class QueryPostRecord
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.TextBox TxtOrderNo;
        protected global::System.Web.UI.WebControls.DropDownList DDLWarehouse;
        protected global::System.Web.UI.WebControls.DropDownList DDLProject;
        protected global::System.Web.UI.WebControls.DropDownList DDLPodUser;
        protected global::System.Web.UI.WebControls.TextBox TxtLoadNo;
        protected global::System.Web.UI.WebControls.DropDownList DDLStatus;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TxtBeginDate;
        protected global::System.Web.UI.HtmlControls.HtmlInputText TxtEndDate;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.WebControls.Button BtnExport;
        protected global::System.Web.UI.UpdateProgress udProgress;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.HtmlControls.HtmlTable Tab_Records;
        protected global::System.Web.UI.WebControls.GridView GVPostRecord;
        protected global::System.Web.UI.WebControls.HiddenField HidSelectIDStr;
        protected global::System.Web.UI.WebControls.HiddenField HidShipmentID;
        protected global::System.Web.UI.WebControls.Button HidBtnReject;
        protected global::System.Web.UI.WebControls.Button HidBtnRefresh;
    }
}
