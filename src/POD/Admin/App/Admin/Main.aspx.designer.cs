namespace POD.Admin.App.Admin
{
    public partial class Main
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl noticeinfo;
        protected global::System.Web.UI.WebControls.Label LabWelcome;
        protected global::System.Web.UI.WebControls.Label LabNickName;
        protected global::System.Web.UI.WebControls.Label LabBalance;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden HidIsBalanceWarn;
        protected global::System.Web.UI.WebControls.Label LabCarryingBalance;
        protected global::System.Web.UI.WebControls.Label LabUserCount;
        protected global::System.Web.UI.WebControls.Label LabNewUserCount;
        protected global::System.Web.UI.WebControls.Label LabLastLogonTime;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor LinkContact;
        protected global::System.Web.UI.WebControls.Label LabTodayTerminalCost;
        protected global::System.Web.UI.WebControls.Label LabTodayAgentCost;
        protected global::System.Web.UI.WebControls.Label LabTodayAgentOutCost;
        protected global::System.Web.UI.WebControls.Label LabTodayProfit;
        protected global::System.Web.UI.WebControls.Label LabTodayProfitRate;
        protected global::System.Web.UI.WebControls.Label LabWeekTerminalCost;
        protected global::System.Web.UI.WebControls.Label LabWeekAgentCost;
        protected global::System.Web.UI.WebControls.Label LabWeekAgentOutCost;
        protected global::System.Web.UI.WebControls.Label LabWeekProfit;
        protected global::System.Web.UI.WebControls.Label LabWeekProfitRate;
        protected global::System.Web.UI.WebControls.Label LabMonthTerminalCost;
        protected global::System.Web.UI.WebControls.Label LabMonthAgentCost;
        protected global::System.Web.UI.WebControls.Label LabMonthAgentOutCost;
        protected global::System.Web.UI.WebControls.Label LabMonthProfit;
        protected global::System.Web.UI.WebControls.Label LabMonthProfitRate;
        protected global::System.Web.UI.WebControls.Label LabCopyrightMsg;
    }
}
