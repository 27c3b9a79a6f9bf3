/*
 * Drives the admin site from end to end through Site and Page helpers. It covers logging on, the
 * forced password change for an expired account, the menu that depends on role, logging out,
 * changing and resetting passwords, and the SQL injection filter. Several tests reuse one Site
 * across requests, which shows that its session carries over. The popup and reset tests set the
 * passwords they change back to the sample values.
 */
using System.Collections.Generic;
using POD.Admin.App.UI;
using Xunit;

namespace POD.Admin.Tests
{
    public class AccountTests
    {
        [Fact]
        public void LogOnRefusesWrongPasswordAndDisabledUser()
        {
            // A wrong password and a disabled account get different messages, and each attempt
            // uses a fresh Site.
            Assert.Contains("“用户名”或“密码”错误。", new Site().LogOn("manager", "wrong").Html);
            Assert.Contains("此用户已被禁用。", new Site().LogOn("disabled", "disabled").Html);
        }

        [Fact]
        public void ExpiredAdminChangesPasswordThenLogsOn()
        {
            Site site = new Site();
            // The admin sample account is expired, so logging on points to ChangePassword.aspx
            // instead of showing the index with LabUID.
            Page expired = site.LogOn("admin", "admin");
            Assert.Contains("../Admin/ChangePassword.aspx", expired.Html);
            Assert.DoesNotContain("LabUID", expired.Html);

            Page change = site.Get("App/Admin/ChangePassword.aspx");
            Dictionary<string, string> fields = Site.F("TxtUserName", "admin", "TxtPassword", "bad", "TxtNewPassword", "admin2", "TxtConfirmNewPass", "admin2");
            // The old password is checked before anything is written, so the failed attempt leaves
            // 'admin' valid for the second try.
            Assert.Contains("用户名或原密码错误！", change.PostBack("BtnConfirm", fields).Html);
            fields["TxtPassword"] = "admin";
            Assert.Contains("修改成功！去登录", change.PostBack("BtnConfirm", fields).Html);

            // After the change, the new password logs on straight to the index, and the expiry no
            // longer redirects.
            Page index = site.LogOn("admin", "admin2");
            Assert.Contains("<span id=\"LabUID\">admin</span>", index.Html);
            Assert.Contains("系统管理员", index.Html);
        }

        [Fact]
        public void IndexMenuFollowsRole()
        {
            // The manager role gets user management. Op gets the basic menu but not user
            // management, and cus gets the query menu but not the basic one.
            Page admin = new Site().LogOn("manager", "manager");
            Assert.Contains("<span id=\"LabUID\">manager</span>", admin.Html);
            Assert.Contains("仓库经理", admin.Html);
            Assert.Contains("List_UserManage", admin.Html);

            Page op = new Site().LogOn("op", "op");
            Assert.DoesNotContain("List_UserManage", op.Html);
            Assert.Contains("Menu_Basic", op.Html);

            Page cus = new Site().LogOn("cus", "cus");
            Assert.DoesNotContain("Menu_Basic", cus.Html);
            Assert.Contains("Menu_Query", cus.Html);
        }

        [Fact]
        public void LogOutLeadsBackToLogOn()
        {
            Site site = Site.LoggedOn();
            Page index = site.Get("App/Admin/Index.aspx");
            // Logging out answers with a script that sets the parent window's location to
            // Logon.aspx.
            Assert.Contains("parent.location='Logon.aspx'", index.PostBack("BtnLogonOut").Html);

            // The same Site then lands on MissSessionWarn.aspx, which shows that the session was
            // cleared. A new Site that never logged on is sent there as well.
            Page warn = site.Get("App/Admin/Index.aspx");
            Assert.EndsWith("/App/Admin/MissSessionWarn.aspx", warn.Path);
            Assert.Contains("/App/Admin/Logon.aspx", warn.PostBack("BtnToLogon").Html);
            Assert.EndsWith("/App/Admin/MissSessionWarn.aspx", new Site().Get("App/Admin/Index.aspx").Path);
        }

        [Fact]
        public void ChangePasswordPopupChangesOwnPassword()
        {
            Site site = Site.LoggedOn("cus", "cus");
            Page popup = site.Get("App/Admin/ChangePasswordPopup.aspx");
            Assert.Contains("用户名或原密码错误！", popup.PostBack("BtnSave", Site.F("TxtOldPass", "bad", "TxtNewPass", "cus2", "TxtConfirmNewpass", "cus2")).Html);
            Assert.Contains("密码修改成功", popup.PostBack("BtnSave", Site.F("TxtOldPass", "cus", "TxtNewPass", "cus2", "TxtConfirmNewpass", "cus2")).Html);

            // Sets the password back to cus and checks that it works, so other tests can keep
            // logging on as cus/cus.
            Site again = Site.LoggedOn("cus", "cus2");
            again.Get("App/Admin/ChangePasswordPopup.aspx").PostBack("BtnSave", Site.F("TxtOldPass", "cus2", "TxtNewPass", "cus", "TxtConfirmNewpass", "cus"));
            Site.LoggedOn("cus", "cus");
        }

        [Fact]
        public void ResetPasswordGeneratesAndSetsPassword()
        {
            Site site = Site.LoggedOn();
            // driver03 is the eighth account of the sample data
            Page page = site.Get("App/Admin/ResetPassword.aspx?UserID=8");
            // Generating fills TxtNewPass with an 8-character value of letters and digits. BtnSave
            // then stores that value, and it must log driver03 on.
            Page generated = page.PostBack("BtnGeneratePWD");
            string pwd = generated.Fields()["TxtNewPass"];
            Assert.Matches("^[A-Za-z0-9]{8}$", pwd);
            Assert.Contains("重置密码成功", generated.PostBack("BtnSave").Html);

            Assert.Contains("<span id=\"LabUID\">driver03</span>", new Site().LogOn("driver03", pwd).Html);
            // Restores the sample password of driver03.
            page.PostBack("BtnSave", Site.F("TxtNewPass", "driver03"));
        }

        [Fact]
        public void SqlCheckerStopsInjectionAndLetsOrdinaryRequestsPass()
        {
            Site site = new Site();
            // A quoted or-condition in the query string is stopped. The stop page is sent as UTF-8
            // so that its message is readable.
            Page stopped = site.Get("App/Admin/Logon.aspx?id=1'%20or%20'1'='1");
            Assert.Contains("请求已被终止", stopped.Html);
            Assert.Equal("utf-8", stopped.Response.Content.Headers.ContentType.CharSet);
            // Posted form fields are checked as well, not only the query string.
            Assert.Contains("请求已被终止", site.Get("App/Admin/Logon.aspx").PostBack("BtnConfirm", Site.F("TxtUserName", "x'; drop table users--", "TxtPassword", "x")).Html);
            // Commas, dates and the word update in query values pass, and the logon form renders.
            Assert.Contains("TxtUserName", site.Get("App/Admin/Logon.aspx?type=update&orderid=12,13,&begin=2026-12-01").Html);
        }

        [Fact]
        public void SqlCheckerRules()
        {
            // Each case is passed as the failure message. The rejected inputs are union select, a
            // quote followed by a statement, a block comment, exec, and a semicolon followed by
            // drop.
            foreach (string bad in new[] { "1 union select pwd from users", "a';delete from users", "x /* y */", "exec xp_cmdshell", "1; drop table orders" })
                Assert.True(SqlChecker.IsInjection(bad), bad);
            // An apostrophe alone, Chinese text, dates, comma lists and the bare keywords update
            // and select must all pass. So a single quote or a single keyword is not enough to be
            // rejected.
            foreach (string good in new[] { "2026-12-13 10:00:00", "SO1001,SO1002,", "上海市浦东新区", "O'Brien", "update", "select" })
                Assert.False(SqlChecker.IsInjection(good), good);
        }
    }
}
