using System.Collections.Generic;
using Xunit;

namespace POD.Admin.Tests
{
    public class AccountTests
    {
        [Fact]
        public void LogOnShowsIndexWithUserAndRoleMenu()
        {
            Page index = new Site().LogOn("manager", "manager");
            Assert.Contains("<span id=\"LabUID\">manager</span>", index.Html);
            Assert.Contains("List_UserManage", index.Html);
        }
    }
}
