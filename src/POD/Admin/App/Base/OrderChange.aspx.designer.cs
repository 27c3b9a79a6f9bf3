namespace POD.Admin.App.Base
{
    public partial class OrderChange
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl MessageBar;
        protected global::System.Web.UI.WebControls.Label LabShipmentID;
        protected global::System.Web.UI.WebControls.TextBox TxtShipToPhone;
        protected global::System.Web.UI.WebControls.Label LabOldPodUser;
        protected global::System.Web.UI.WebControls.DropDownList DDLPODAccount;
    }
}
