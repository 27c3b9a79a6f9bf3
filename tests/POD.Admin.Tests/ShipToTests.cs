/*
 * Drives the ship-to pages of the running site through a logged-on Site session: the paged list,
 * the add and edit popup with its coordinate lookup, and the Excel import. The import test goes in
 * a fixed order. It uploads the file, calls the Ajax page with type import, binds the preview,
 * calls the Ajax page with type update, and only then reads the list. The last two tests check
 * what the upload page and the Ajax page refuse. Each test opens its own session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;

namespace POD.Admin.Tests
{
    public class ShipToTests
    {
        /// <summary>
        /// Paths are relative to Site.BaseUrl; Manage is the list, Import the upload page, and Ajax
        /// the endpoint that takes type, userid and filename.
        /// </summary>
        private const string Manage = "App/Base/ShipToManage.aspx";
        private const string Import = "App/Base/ShiptoInfoUpdate.aspx";
        private const string Ajax = "App/Base/Ajax/UpdateShipToAjax.aspx";

        [Fact]
        public void ListShowsTwentyAndPagesToTheRest()
        {
            Page first = Site.LoggedOn().Get(Manage);
            // Each row carries one edit link, so counting Mode=EDIT counts rows: 20 on page 1,
            // which holds C001 but not C021.
            Assert.Equal(20, Regex.Matches(first.Html, "Mode=EDIT").Count);
            Assert.Contains("<td>C001</td>", first.Html);
            Assert.DoesNotContain("<td>C021</td>", first.Html);
            Assert.Contains("ShipToPopup.aspx?Mode=ADD", first.Html);

            // The pager is not a button, so PostBack sends it as __EVENTTARGET ANPager with
            // argument 2, the page number.
            Page second = first.PostBack("ANPager", null, "2");
            Assert.Contains("<td>C021</td>", second.Html);
            Assert.DoesNotContain("<td>C001</td>", second.Html);
        }

        [Fact]
        public void AddEditFillCoordinatesAndSaveShowsInList()
        {
            Site site = Site.LoggedOn();
            // Adds T100 under company TCO1; the edit URL below finds the row by that customer and
            // company pair.
            Page added = site.Get("App/Base/ShipToPopup.aspx?Mode=ADD").PostBack("BtnSave", new Dictionary<string, string> {
                { "TxtCustomer", "T100" }, { "TxtCompany", "TCO1" }, { "TxtName", "测试新增店" }, { "TxtAddress", "上海市徐汇区测试路1号" } });
            Assert.Contains("添加成功", added.Html);

            Page edit = site.Get("App/Base/ShipToPopup.aspx?Mode=EDIT&Customer=T100&Company=TCO1");
            Assert.Equal("上海市徐汇区测试路1号", edit.Fields()["TxtAddress"]);
            // BtnGetPoints looks up the typed address and writes latitude and longitude into the
            // form; the contact changes ride along and are kept for the save that follows.
            Page points = edit.PostBack("BtnGetPoints", new Dictionary<string, string> {
                { "TxtAddress", "北京市朝阳区建国路1号" }, { "TxtAttentionTo", "新联系人" }, { "TxtAttentionTo_Phone", "13911112222" } });
            Assert.Equal("39.92147", points.Fields()["TxtLatitude"]);
            Assert.Equal("116.443108", points.Fields()["TxtLongitude"]);
            // Saving from the points page posts its fields, the filled coordinates included, so
            // the list row shows them.
            Assert.Contains("编辑成功", points.PostBack("BtnSave").Html);

            // A fresh GET of the list comes before the pager postback, and T100 is looked for on
            // page 2.
            string list = site.Get(Manage).PostBack("ANPager", null, "2").Html;
            // Row columns run customer, company, name, address, contact, one unchecked cell,
            // phone, then longitude before latitude.
            Assert.Matches("<td>T100</td><td>TCO1</td><td>测试新增店</td><td>北京市朝阳区建国路1号</td><td>新联系人</td><td>[^<]*</td><td>13911112222</td><td>116.443108</td><td>39.92147</td>", list);
        }

        [Fact]
        public void AddressTheMapServiceCannotPlaceGivesAMessage()
        {
            Page page = Site.LoggedOn().Get("App/Base/ShipToPopup.aspx?Mode=EDIT&Customer=C001&Company=CO01")
                .PostBack("BtnGetPoints", new Dictionary<string, string> { { "TxtAddress", "火星基地1号" } });
            // An address the lookup cannot place gives a message quoting it and leaves latitude at
            // 0.
            Assert.Contains("无法定位该地址：火星基地1号", page.Html);
            Assert.Equal("0", page.Fields()["TxtLatitude"]);
        }

        [Fact]
        public void UploadImportPreviewAndUpdateWritesValidRows()
        {
            Site site = Site.LoggedOn();
            // IMP02 exists before the import (address in Shanghai); the file moves it to Beijing
            site.Get("App/Base/ShipToPopup.aspx?Mode=ADD").PostBack("BtnSave", new Dictionary<string, string> {
                { "TxtCustomer", "IMP02" }, { "TxtCompany", "ICO1" }, { "TxtName", "旧名称" }, { "TxtAddress", "上海市静安区旧址1号" } });

            // The upload answers with the same page, whose hidden fields carry HidFileName, a
            // GUID-shaped name for the stored file, and HidUserID; both Ajax calls take the two
            // together.
            Page uploaded = Upload(site, "shiptos.xlsx", File.ReadAllBytes(DataFile("shiptos.xlsx")));
            Assert.Contains("上传文件成功", uploaded.Html);
            Dictionary<string, string> fields = uploaded.Fields();
            Assert.Matches("^[0-9a-f-]{36}\\.xlsx$", fields["HidFileName"]);
            // The import call comes before the preview postback, which then lists each file row
            // with a valid or invalid mark.
            Assert.Contains("success", AjaxPost(site, "import", fields["HidUserID"], fields["HidFileName"]));

            string preview = uploaded.PostBack("BtnBindImportInfo").Html;
            Assert.Matches("<td>IMP01</td><td>ICO1</td><td[^>]*>有效</td>", preview);
            Assert.Matches("<td>IMP02</td><td>ICO1</td><td[^>]*>有效</td>", preview);
            Assert.Matches("<td>IMP03</td><td>&nbsp;</td><td[^>]*>无效</td>", preview);   // no company
            Assert.Matches("<td>IMP04</td><td>ICO1</td><td[^>]*>无效</td>", preview);     // no address
            Assert.Matches("<td>IMP05</td><td>ICO1</td><td[^>]*>无效</td>", preview);     // longitude not a number

            // The update call writes only the valid rows: IMP01 is added, IMP02 gets the file's
            // name and address, and IMP03 to IMP05 never reach the list.
            Assert.Contains("success", AjaxPost(site, "update", fields["HidUserID"], fields["HidFileName"]));
            string list = site.Get(Manage).PostBack("ANPager", null, "2").Html;
            Assert.Contains("<td>IMP01</td><td>ICO1</td><td>导入新增店</td><td>上海市闵行区沪闵路1号</td>", list);
            Assert.Contains("<td>IMP02</td><td>ICO1</td><td>导入更新店</td><td>北京市海淀区知春路2号</td>", list);
            Assert.DoesNotContain("<td>IMP03</td>", list);
            Assert.DoesNotContain("<td>IMP04</td>", list);
            Assert.DoesNotContain("<td>IMP05</td>", list);
        }

        [Fact]
        public void UploadRefusesNonExcelAndFilesOverTwoMegabytes()
        {
            Site site = Site.LoggedOn();
            // A .csv file gets the file-type message; 2097153 bytes is 2 × 1024 × 1024 + 1, one
            // byte over the limit, sent with an .xlsx name so only the size is wrong.
            Assert.Contains("文件类型错误", Upload(site, "shiptos.csv", new byte[] { 65, 44, 66 }).Html);
            Assert.Contains("上传的文件大小不能超过2M", Upload(site, "big.xlsx", new byte[2097153]).Html);
        }

        [Fact]
        public void AjaxRefusesAFileNameOutsideTemp()
        {
            Site site = Site.LoggedOn();
            // A name that climbs out of the folder with ../ gets an error saying the file name is
            // invalid.
            string result = AjaxPost(site, "import", "1", "../Web.config");
            Assert.Contains("error", result);
            Assert.Contains("文件名无效", result);

            // a file that is not in Temp: the error, which quotes the path, still parses as JSON
            Dictionary<string, object> missing = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(AjaxPost(site, "import", "1", "gone.xlsx"));
            Assert.Equal("error", missing["result"]);
            Assert.Contains("gone.xlsx", (string)missing["info"]);
        }

        /// <summary>
        /// Starts from a fresh GET of the import page and posts its form with the file in FUExcel
        /// and a click on BtnUpload.
        /// </summary>
        private static Page Upload(Site site, string fileName, byte[] content)
        {
            return site.Get(Import).Upload("BtnUpload", "FUExcel", fileName, content);
        }

        /// <summary>
        /// Posts type, userid and filename as a plain form and returns the raw reply text, which is
        /// JSON in the cases checked here.
        /// </summary>
        private static string AjaxPost(Site site, string type, string userId, string fileName)
        {
            return site.Post(Ajax, new Dictionary<string, string> { { "type", type }, { "userid", userId }, { "filename", fileName } }).Html;
        }

        /// <summary>
        /// A file of tests/POD.Admin.Tests/Data, found by walking up from the test assembly.
        /// </summary>
        private static string DataFile(string name)
        {
            // CodeBase is a file URI, so LocalPath turns it into a path; if no folder up to the
            // root holds Data with the file, GetDirectoryName returns null there and Path.Combine
            // throws.
            string dir = Path.GetDirectoryName(new Uri(typeof(ShipToTests).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(dir, "Data", name)))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "Data", name);
        }
    }
}
