/*
 * Tests the user list, the user popup, and the warehouse and project rights pages against seeded
 * users such as staff10 to staff15, driver01 to driver03, manager and op. Search always starts
 * from a fresh GET of the list page rather than from a previous result, then posts its three
 * filters with BtnSearch. Users a test creates get their user id as password, so the test can then
 * log on as them. The last test checks that an op user cannot reach user management and cannot
 * edit an admin.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace POD.Admin.Tests
{
    public class UserTests
    {
        private const string Manage = "App/Base/UserManage.aspx";

        private static Page Search(Site site, string userId, string type = "", string warehouse = "")
        {
            return site.Get(Manage).PostBack("BtnSearch", Site.F("TxtUserID", userId, "DDLUserType", type, "DDLWarehouse", warehouse));
        }

        /// <summary>
        /// First-cell texts of the GVUser grid, which are the user ids.
        /// </summary>
        private static List<string> UserIds(Page page) { return VehicleTests.FirstCells(page, "GVUser"); }

        /// <summary>
        /// The ID from the first edit link; the link's &amp; appears as &amp;amp; in the HTML, and
        /// the result is empty when no row has a link.
        /// </summary>
        private static string IdOf(Page list) { return Regex.Match(list.Html, @"UserPopup\.aspx\?Mode=EDIT&amp;ID=(\d+)").Groups[1].Value; }

        // adds a user whose password is its user id; returns its ID
        private static string AddUser(Site site, string userId)
        {
            // TxtPWD is set to the user id, so Site.LoggedOn(userId, userId) works for the new
            // user.
            Page saved = site.Get("App/Base/UserPopup.aspx?Mode=ADD").PostBack("BtnSave", Site.F("TxtUserID", userId, "TxtPWD", userId, "TxtUserName", "测试" + userId));
            Assert.Contains("添加成功", saved.Html);
            return IdOf(Search(site, userId));
        }

        [Fact]
        public void AdminListsFiltersPagesAndRemovesUsers()
        {
            Site site = Site.LoggedOn();
            Page first = site.Get(Manage);
            Assert.Contains("staff12", UserIds(first));
            // staff12 is on page 1 and staff13 on page 2; a search posted from page 2 then lists
            // all three drivers.
            Page second = first.PostBack("ANPager", null, "2");
            Assert.Contains("staff13", UserIds(second));
            Assert.Equal(new[] { "driver01", "driver02", "driver03" }, UserIds(second.PostBack("BtnSearch", Site.F("DDLUserType", "1"))));

            // The user-id box matches part of the id: staff1 finds staff10 to staff15.
            Assert.Equal(new[] { "staff10", "staff11", "staff12", "staff13", "staff14", "staff15" }, UserIds(Search(site, "staff1")));
            Page drivers = Search(site, "", "1");
            Assert.Equal(new[] { "driver01", "driver02", "driver03" }, UserIds(drivers));
            // Driver rows carry no link to the project-rights page.
            Assert.DoesNotContain("UserProject.aspx", drivers.Html);
            Assert.Equal(new[] { "manager", "driver03" }, UserIds(Search(site, "", "", "WH02")));

            string id = AddUser(site, "u3remove");
            // Removal posts the list with the user's ID in HidUserID and a click on HidBtnRemove.
            Page removed = site.Get(Manage).PostBack("HidBtnRemove", Site.F("HidUserID", id));
            Assert.Contains("删除成功", removed.Html);
            Assert.Contains("没有符合条件的信息", Search(site, "u3remove").Html);
        }

        [Fact]
        public void AddEditAndDuplicateUser()
        {
            Site site = Site.LoggedOn();
            // BtnGeneratePWD fills TxtPWD, the save below posts it along, and the same password
            // then logs the new user on in a separate session.
            Page add = site.Get("App/Base/UserPopup.aspx?Mode=ADD").PostBack("BtnGeneratePWD");
            string pwd = add.Fields()["TxtPWD"];
            Assert.Matches("^[A-Za-z0-9]{8}$", pwd);
            Page saved = add.PostBack("BtnSave", Site.F("TxtUserID", "u3add", "TxtUserName", "新用户", "DDLUserType", "0", "DDLRole", "CUS"));
            Assert.Contains("添加成功", saved.Html);
            Assert.Contains("LabUID", new Site().LogOn("u3add", pwd).Html);

            Page list = Search(site, "u3add");
            Assert.Matches(@"<td>u3add</td><td>新用户</td><td>内部用户</td><td style=""color:Green;"">已激活</td><td>CUS</td>", list.Html);

            Page edit = site.Get("App/Base/UserPopup.aspx?Mode=EDIT&ID=" + IdOf(list));
            // On edit the role list is rendered disabled; the save below still posts DDLRole as
            // Admin, yet the row keeps CUS.
            Assert.Matches(@"<select name=""DDLRole""[^>]*aspNetDisabled", edit.Html);
            Assert.Contains("编辑成功", edit.PostBack("BtnSave", Site.F("TxtUserName", "改名", "RBLStatus", "0", "DDLRole", "Admin")).Html);
            // RBLStatus 0 turns the status cell red.
            Assert.Matches(@"<td>u3add</td><td>改名</td><td>内部用户</td><td style=""color:Red;"">已禁用</td><td>CUS</td>", Search(site, "u3add").Html);

            Page again = site.Get("App/Base/UserPopup.aspx?Mode=ADD").PostBack("BtnSave", Site.F("TxtUserID", "u3add", "TxtPWD", "x"));
            // A duplicate user id is refused with a message in the MessageBar element.
            Assert.Matches(@"id=""MessageBar""[^>]*>用户名u3add已存在！", again.Html);
        }

        [Fact]
        public void RightsAreTickedAgainAndListedForTheUser()
        {
            Site site = Site.LoggedOn();
            string id = AddUser(site, "u3rights");
            string warehouses = "App/Base/UserWarehouse.aspx?ID=" + id, projects = "App/Base/UserProject.aspx?ID=" + id;
            // Checkbox list items post as name$index: warehouse items 0 and 2 are ticked here, and
            // project item 1.
            Assert.Contains("添加成功", site.Get(warehouses).PostBack("BtnSave", Site.F("CBLWarehouse$0", "1", "CBLWarehouse$2", "3")).Html);
            Assert.Contains("添加成功", site.Get(projects).PostBack("BtnSave", Site.F("CBLProject$1", "2")).Html);

            // Reloading shows the same boxes ticked, since Fields() keeps only checked boxes.
            Assert.Equal(new[] { "CBLWarehouse$0", "CBLWarehouse$2" }, site.Get(warehouses).Fields().Keys.Where(k => k.StartsWith("CBL")));
            Assert.Equal(new[] { "CBLProject$1" }, site.Get(projects).Fields().Keys.Where(k => k.StartsWith("CBL")));
            // The list shows the role and the chosen warehouse names joined by a comma.
            Assert.Contains("<td>OP</td><td>上海仓,广州仓</td>", Search(site, "u3rights").Html);

            Site user = Site.LoggedOn("u3rights", "u3rights");
            Page vehicles = user.Get("App/Base/VehicleManage.aspx");
            // The vehicle page offers the new user only its own warehouses, WH01 and WH03, after
            // an empty option.
            Assert.Equal(new[] { "", "WH01", "WH03" }, Regex.Matches(Regex.Match(vehicles.Html, @"<select name=""DDLWarehouse"".*?</select>",
                RegexOptions.Singleline).Value, @"value=""([^""]*)""").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void SavingRightsReplacesTheOldOnes()
        {
            Site site = Site.LoggedOn();
            string page = "App/Base/UserWarehouse.aspx?ID=" + IdOf(Search(site, "staff14"));
            // The second save is built by hand because PostBack can only add or change fields:
            // removing a key unticks that box, and BtnSave is set directly as the click.
            site.Get(page).PostBack("BtnSave", Site.F("CBLWarehouse$0", "1", "CBLWarehouse$1", "2"));
            Dictionary<string, string> fields = site.Get(page).Fields();
            fields.Remove("CBLWarehouse$0");
            fields.Remove("CBLWarehouse$1");
            fields["CBLWarehouse$2"] = "3";
            fields["BtnSave"] = "x";
            site.Post(page, fields);
            // Only the third warehouse remains, so a save replaces the earlier rights rather than
            // adding to them.
            Assert.Contains("<td>CUS</td><td>广州仓</td>", Search(site, "staff14").Html);
        }

        [Fact]
        public void OpHasNoUserManagementAndCannotEditAnAdmin()
        {
            string managerId = IdOf(Search(Site.LoggedOn(), "manager"));
            Site op = new Site();
            // The op start page lacks the user-management menu item, and its list page shows no
            // grid and no WH01 option.
            Assert.DoesNotContain("List_UserManage", op.LogOn("op", "op").Html);
            Page list = op.Get(Manage);
            Assert.DoesNotContain("GVUser", list.Html);
            Assert.DoesNotContain("<option value=\"WH01\">", list.Html);

            Page edit = op.Get("App/Base/UserPopup.aspx?Mode=EDIT&ID=" + managerId);
            // Editing an admin as op hides the role list, and the save is refused with a message.
            Assert.DoesNotContain("DDLRole", edit.Html);
            Assert.Contains("只有管理员才能新增或编辑管理员账号！", edit.PostBack("BtnSave", Site.F("TxtUserName", "x")).Html);
        }
    }
}
