/*
 * Exercises the unupdated and updated sign record lists, call record voice links, POD picture
 * viewing and upload, and voice uploads. Rows parses a grid into cells keyed by SR shipment id,
 * and most assertions pick cells by fixed column index, so they follow each grid's column order.
 * Several tests change seeded orders (reject, sign time, update to DM, picture upload). Others
 * check the result through Site.Db queries on orders, signrecords and dm.orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace POD.Admin.Tests
{
    /// <summary>
    /// Sign records, call records, POD pictures and voice uploads, on the sample orders SR0001..SR0105
    /// of stubs/50_phone_records.sql.
    /// </summary>
    public class RecordTests
    {
        /// <summary>
        /// A record moves from this list to the one below once it is written to DM.
        /// </summary>
        private const string Unupdated = "App/Base/QueryPostRecord.aspx";
        private const string Updated = "App/Base/QueryUpdatedPostRecord.aspx";

        /// <summary>The sample orders shown in the page's grid, by shipment id, with their cells.</summary>
        private static Dictionary<string, List<string>> Rows(Page page)
        {
            // A later row with the same id replaces an earlier one.
            Dictionary<string, List<string>> rows = new Dictionary<string, List<string>>();
            // The lazy .*? with Singleline takes each tr only up to its first </tr>, and td tags
            // with attributes are accepted.
            foreach (Match tr in Regex.Matches(page.Html, @"<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
            {
                List<string> cells = Regex.Matches(tr.Groups[1].Value, @"<td[^>]*>(.*?)</td>", RegexOptions.Singleline)
                    .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                // Only rows whose first cell is exactly SR plus four digits are kept, which drops
                // header and pager rows; e.g. SR0101 is kept and SR01010 is not.
                if (cells.Count > 0 && Regex.IsMatch(cells[0], @"^SR\d{4}$"))
                    rows[cells[0]] = cells;
            }
            return rows;
        }

        private static string[] Ids(Page page)
        {
            // Sorted so tests can compare against arrays in SR order. The ids have equal width, so
            // text order matches numeric order.
            return Rows(page).Keys.OrderBy(k => k).ToArray();
        }

        private static Page Search(Site site, string path, Dictionary<string, string> filters = null)
        {
            return site.Get(path).PostBack("BtnSearch", filters);
        }

        private static Page ViewPicOf(Site site, string shipmentId)
        {
            // Column 17 of the unupdated grid holds the picture link. Its single-quoted href is
            // HTML-decoded and resolved under App/Base.
            string cell = Rows(Search(site, Unupdated, new Dictionary<string, string> { { "TxtOrderNo", shipmentId } }))[shipmentId][17];
            return site.Get("App/Base/" + HttpUtility.HtmlDecode(Regex.Match(cell, "href='([^']*)'").Groups[1].Value));
        }

        [Fact]
        public void UnupdatedRecordsFilterByEveryFieldWithinRights()
        {
            Site site = Site.LoggedOn();
            Page page = Search(site, Unupdated);
            // 已更新(SR0005/6)、十天前(SR0007)、无权限仓库(SR0008)、未签收(SR0009)的不在列
            Assert.Equal(new[] { "SR0001", "SR0002", "SR0003", "SR0004" }, Ids(page).Where(id => id.CompareTo("SR0100") < 0));
            Dictionary<string, List<string>> rows = Rows(page);
            // Column 7 is the status, and column 8 holds a number between 0.1 and 1.0, or "-" for
            // SR0002 and SR0003.
            Assert.Equal("已签收", rows["SR0001"][7]);
            Assert.InRange(double.Parse(rows["SR0001"][8]), 0.1, 1.0);
            Assert.Equal("-", rows["SR0002"][8]);
            Assert.Equal("-", rows["SR0003"][8]);

            // Searches on one field and returns the sorted ids below SR0100.
            Func<string, string, string[]> by = (field, value) =>
                Ids(Search(site, Unupdated, new Dictionary<string, string> { { field, value } })).Where(id => id.CompareTo("SR0100") < 0).ToArray();
            Assert.Equal(new[] { "SR0001" }, by("TxtOrderNo", "SR0001"));
            Assert.Equal(new[] { "SR0003", "SR0004" }, by("DDLWarehouse", "WH02"));
            Assert.Equal(new[] { "SR0002", "SR0004" }, by("DDLProject", "PJ02"));
            Assert.Equal(new[] { "SR0001", "SR0002" }, by("TxtLoadNo", "SRL01"));
            Assert.Equal(new[] { "SR0003", "SR0004" }, by("DDLPodUser", "driver03"));
            Assert.Equal(new[] { "SR0002" }, by("DDLStatus", "2"));
            // A blank begin date widens the default window so SR0007 appears too. Adding an end
            // date five days back leaves only SR0007.
            Assert.Equal(new[] { "SR0001", "SR0002", "SR0003", "SR0004", "SR0007" }, by("TxtBeginDate", ""));
            Assert.Equal(new[] { "SR0007" }, Ids(Search(site, Unupdated, new Dictionary<string, string>
                { { "TxtBeginDate", "" }, { "TxtEndDate", DateTime.Now.AddDays(-5).ToString("yyyy-MM-dd") } })));

            // The op account sees only SR0001 among these orders.
            Assert.Equal(new[] { "SR0001" }, Ids(Search(Site.LoggedOn("op", "op"), Unupdated)).Where(id => id.CompareTo("SR0100") < 0));
        }

        [Fact]
        public void RejectTurnsTheOrderBackToUnsigned()
        {
            Site site = Site.LoggedOn();
            Page page = Search(site, Unupdated);
            Assert.Contains("SR0101", Ids(page));
            // HidShipmentID picks the record to reject. Afterwards it leaves the list, the order's
            // shipment_status becomes 0 and its sign records are deleted.
            page = page.PostBack("HidBtnReject", new Dictionary<string, string> { { "HidShipmentID", "SR0101" } });
            Assert.DoesNotContain("SR0101", Ids(page));
            Assert.Contains("操作成功！", page.Html);
            Assert.Equal(0, Site.Db("select shipment_status from orders where shipmentid = @id", "SR0101"));
            // The boxed values are compared by type, and count(*) is a bigint in PostgreSQL and
            // comes back as long, hence 0L.
            Assert.Equal(0L, Site.Db("select count(*) from signrecords where shipmentid = @id", "SR0101"));
        }

        [Fact]
        public void ChangeSignTimeShowsTheNewTime()
        {
            Site site = Site.LoggedOn();
            // Today minus 90 minutes is yesterday at 22:30. It is whole-minute, so it survives the
            // yyyy-MM-dd HH:mm form and column 14 shows the same value.
            DateTime newTime = DateTime.Today.AddMinutes(-90);
            Page result = site.Post("App/Base/Ajax/UpdateSignTimeAjax.aspx", new Dictionary<string, string>
                { { "shipmentid", "SR0102" }, { "newsigntime", newTime.ToString("yyyy-MM-dd HH:mm") } });
            Assert.Contains("\"result\": \"success\"", result.Html);
            Page page = Search(site, Unupdated, new Dictionary<string, string> { { "TxtOrderNo", "SR0102" } });
            Assert.Equal(newTime, DateTime.Parse(Rows(page)["SR0102"][14]));
        }

        [Fact]
        public void UpdateToDMMovesTheRecordAndWritesTheSignResultIntoDM()
        {
            Site site = Site.LoggedOn();
            // Writing SR0103 to DM moves it to the updated list, where column 5 holds the update
            // type. It also sets podstatus 3, signby and both timestamps in dm.orders.
            Assert.Contains("\"result\": \"success\"", site.Post("App/Base/Ajax/UpdateToDMAjax.aspx",
                new Dictionary<string, string> { { "orderid", "SR0103" } }).Html);
            Dictionary<string, string> filter = new Dictionary<string, string> { { "TxtOrderNo", "SR0103" } };
            Assert.Contains("没有符合条件的信息！", Search(site, Unupdated, filter).Html);
            Assert.Equal("手动更新", Rows(Search(site, Updated, filter))["SR0103"][5]);
            Assert.Equal(3, Site.Db("select podstatus from dm.orders where shipmentid = @id", "SR0103"));
            Assert.Equal("收货人103", Site.Db("select signby from dm.orders where shipmentid = @id", "SR0103"));
            Assert.Equal(true, Site.Db("select signtime is not null and podupdatetime is not null from dm.orders where shipmentid = @id", "SR0103"));
        }

        [Fact]
        public void UpdateToDMWithoutTheDMOrderReturnsTheErrorAndStaysUnupdated()
        {
            // SR0104 has no DM order. The error names the shipment, and updatetodm stays 0.
            Page result = Site.LoggedOn().Post("App/Base/Ajax/UpdateToDMAjax.aspx", new Dictionary<string, string> { { "orderid", "SR0104" } });
            Assert.Contains("\"result\": \"error\"", result.Html);
            Assert.Contains("SR0104", result.Html);
            Assert.Equal(0, Site.Db("select updatetodm from orders where shipmentid = @id", "SR0104"));
        }

        [Fact]
        public void UpdatedRecordsShowTheUpdateTypeAndExport()
        {
            Site site = Site.LoggedOn();
            Page page = Search(site, Updated);
            Dictionary<string, List<string>> rows = Rows(page);
            // On the updated grid, column 5 tells manual from automatic updates and column 4 holds
            // the sign status.
            Assert.Equal("手动更新", rows["SR0005"][5]);
            Assert.Equal("自动更新", rows["SR0006"][5]);
            Assert.Equal("已拒收", rows["SR0006"][4]);
            Assert.DoesNotContain("SR0001", rows.Keys);

            // The export file is named .xls but holds GB2312 tab-separated text.
            Page export = page.PostBack("BtnExport");
            Assert.Contains(".xls", export.Response.Content.Headers.ContentDisposition.ToString());
            string text = Encoding.GetEncoding("GB2312").GetString(export.Body);
            Assert.Contains("SR0005\tSO-SR0005\t上海仓\t家电配送\t已签收\t手动更新", text);
            Assert.Contains("自动更新", text);
        }

        [Fact]
        public void UnupdatedRecordsExportAsGb2312Xls()
        {
            Page export = Site.LoggedOn().Get(Unupdated).PostBack("BtnExport");
            Assert.Contains(".xls", export.Response.Content.Headers.ContentDisposition.ToString());
            string text = Encoding.GetEncoding("GB2312").GetString(export.Body);
            Assert.StartsWith("订单号\t源头单号\t仓库", text);
            // Unlike the updated export, the unupdated export puts the load number and driver
            // between the project and the status.
            Assert.Contains("SR0002\tSO-SR0002\t上海仓\t快消配送\tSRL01\tdriver02\t已拒收", text);
            Assert.DoesNotContain("SR0005", text);
        }

        [Fact]
        public void CallRecordsLinkTheVoiceFiles()
        {
            Site site = Site.LoggedOn();
            Page page = site.Get("App/Base/DialRecord.aspx?shipmentid=SR0001");
            // Collects double-quoted .wav links. Each is fetched relative to App/Base and must
            // start with the RIFF header bytes of a WAV file.
            string[] links = Regex.Matches(page.Html, "href=\"([^\"]*\\.wav)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(2, links.Length);
            foreach (string link in links)
                Assert.Equal("RIFF", Encoding.ASCII.GetString(site.Get("App/Base/" + link).Body, 0, 4));
            // SR0002 has no call records.
            Assert.Contains("没有符合条件的信息！", site.Get("App/Base/DialRecord.aspx?shipmentid=SR0002").Html);
        }

        [Fact]
        public void ViewPicShowsThePictureAndUploadsANewOne()
        {
            Site site = Site.LoggedOn();
            Page view = ViewPicOf(site, "SR0105");
            // The first img src on the view page, HTML-decoded, is the current picture. It must be
            // served as JPEG and begin with the JPEG start bytes.
            string src = HttpUtility.HtmlDecode(Regex.Match(view.Html, "<img[^>]*src=\"([^\"]*)\"").Groups[1].Value);
            Page pic = site.Get("App/Base/" + src);
            Assert.Equal("image/jpeg", pic.Response.Content.Headers.ContentType.MediaType);
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, pic.Body.Take(2));

            // The upload goes through FileUpload1 and button2. The stored pod_file gets a numbered
            // folder path ending in SR0105_digits.jpg, and the grid link carries it URL-encoded.
            Page done = view.Upload("button2", "FileUpload1", "new.jpg", "new picture");
            Assert.Contains("图片上传成功", done.Html);
            string file = (string)Site.Db("select pod_file from orders where shipmentid = @id", "SR0105");
            Assert.Matches(@"/PicFile/\d{4}/\d+/\d+/SR0105_\d+\.jpg$", file);
            src = HttpUtility.HtmlDecode(Regex.Match(done.Html, "<img[^>]*src=\"([^\"]*)\"").Groups[1].Value);
            Assert.Equal("new picture", site.Get("App/Base/" + src).Html);
            Assert.Contains(HttpUtility.UrlEncode(file), Rows(Search(site, Unupdated))["SR0105"][17]);
            // An upper-case JPG extension is accepted as well.
            Assert.Contains("图片上传成功", done.Upload("button2", "FileUpload1", "PHOTO.JPG", "camera picture").Html);
        }

        [Fact]
        public void ViewPicRefusesOtherTypesAndLargeFiles()
        {
            Site site = Site.LoggedOn();
            Page view = ViewPicOf(site, "SR0001");
            Assert.Contains("文件只能是 jpg、gif、png、bmp格式", view.Upload("button2", "FileUpload1", "note.txt", "text").Html);
            // 2097153 bytes is 2 × 1048576 + 1, one byte over 2 MiB.
            Assert.Contains("上传文件的大小应小于2M！", view.Upload("button2", "FileUpload1", "big.jpg", new string('x', 2097153)).Html);
            // Sending no file at all gives its own message, and none of these refused uploads
            // changes SR0001's pod_file.
            Assert.Contains("请选择上传图片", view.Upload("button2", "FileUpload1").Html);
            Assert.Equal("PicFile/2026/12/1/SR0001_pod.jpg", (string)Site.Db("select pod_file from orders where shipmentid = @id", "SR0001"));
        }

        [Fact]
        public void UploadVoiceSavesSeveralFilesIntoVoices()
        {
            Site site = Site.LoggedOn();
            Page page = site.Get("App/Base/UploadVoice.aspx");
            // Random names keep reruns from colliding with files left in Resources/Voices.
            string a = "v" + Guid.NewGuid().ToString("N") + ".wav", b = "v" + Guid.NewGuid().ToString("N") + ".wav";
            // Both files go in one MFVoice post.
            Assert.Contains("上传成功！", page.Upload("BtnUpload", "MFVoice", a, "voice a", b, "voice b").Html);
            Assert.Equal("voice a", site.Get("Resources/Voices/" + a).Html);
            Assert.Equal("voice b", site.Get("Resources/Voices/" + b).Html);
            Assert.Contains("请选择要上传的文件！", page.Upload("BtnUpload", "MFVoice").Html);
        }

        [Fact]
        public void JqueryUploadDemoSavesSingleAndMultipleUploads()
        {
            // A plain Site, not Site.LoggedOn, is used for this page.
            Site site = new Site();
            Page page = site.Get("JqueryUploadDemo.aspx");
            string a = "d" + Guid.NewGuid().ToString("N") + ".wav", b = "d" + Guid.NewGuid().ToString("N") + ".wav", c = "d" + Guid.NewGuid().ToString("N") + ".wav";
            // The single-file and multi-file inputs post through different buttons but save into
            // the same Resources/Voices folder.
            page.Upload("BtnUP", "InputFile1", a, "single");
            page.Upload("Button1", "MultiFile1", b, "multi b", c, "multi c");
            Assert.Equal("single", site.Get("Resources/Voices/" + a).Html);
            Assert.Equal("multi b", site.Get("Resources/Voices/" + b).Html);
            Assert.Equal("multi c", site.Get("Resources/Voices/" + c).Html);
        }
    }
}
