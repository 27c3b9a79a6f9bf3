/*
 * Tests the vehicle list and popup, the driving-record query and its export, and the shipment-load
 * query, all from a logged-on admin session. The asserted counts and rows are those of the seeded
 * data: 23 vehicles, 26 loads and a handful of driving records. FirstCells, which UserTests also
 * uses, reads the first cell of each data row of a named grid. Each search helper fetches its page
 * fresh and posts the filters with BtnSearch or another named button.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace POD.Admin.Tests
{
    public class VehicleTests
    {
        internal static List<string> FirstCells(Page page, string grid)
        {
            // Takes the table with the grid's id and, within it, only rows whose tr starts with an
            // onmouseover attribute; a first cell holding tags is skipped, and a page without the
            // grid gives an empty list.
            string table = Regex.Match(page.Html, "<table[^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            return Regex.Matches(table, @"<tr onmouseover[^>]*>\s*<td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        private static Page SearchVehicles(Site site, string warehouse, string license)
        {
            return site.Get("App/Base/VehicleManage.aspx").PostBack("BtnSearch", Site.F("DDLWarehouse", warehouse, "TxtVehicleID", license));
        }

        private static string Option(Page page, string text)
        {
            // Returns the numeric value of the option whose text is exactly the given name, or an
            // empty string when none matches; the text enters the pattern as it stands.
            return Regex.Match(page.Html, @"<option[^>]*value=""(\d+)"">" + text + "</option>").Groups[1].Value;
        }

        [Fact]
        public void VehiclesOfTheAdminsWarehousesPageAndFilter()
        {
            Site site = Site.LoggedOn();
            Page first = site.Get("App/Base/VehicleManage.aspx");
            // 23 vehicles show as 20 on page 1 and 3 on page 2.
            Assert.Contains("共23条", first.Html);
            Assert.Equal(20, FirstCells(first, "GVehicle").Count);
            Page second = first.PostBack("ANPager", null, "2");
            Assert.Equal(new[] { "沪A013", "沪A014", "沪A015" }, FirstCells(second, "GVehicle"));
            // Filtering by WH02 gives 8 rows, all with 京A plates.
            Assert.Equal(8, FirstCells(second.PostBack("BtnSearch", Site.F("DDLWarehouse", "WH02")), "GVehicle").Count);
            Assert.Equal(8, FirstCells(SearchVehicles(site, "WH02", ""), "GVehicle").Count(l => l.StartsWith("京A")));
            // The license box matches part of the plate: A01 under WH01 gives 沪A010 to 沪A015.
            Assert.Equal(new[] { "沪A010", "沪A011", "沪A012", "沪A013", "沪A014", "沪A015" }, FirstCells(SearchVehicles(site, "WH01", "A01"), "GVehicle"));
            Assert.Contains("没有符合条件的信息！", SearchVehicles(site, "", "粤A").Html);
        }

        [Fact]
        public void AddEditAndRemoveVehicle()
        {
            Site site = Site.LoggedOn();
            Page add = site.Get("App/Base/VehicleToPopup.aspx?Mode=ADD");
            // 广州仓 is not among the admin's warehouses, so the add popup does not offer it.
            Assert.DoesNotContain("广州仓", add.Html);
            // The button here is btnSave in lower case; ButtonName compares names exactly.
            Assert.Contains("添加成功", add.PostBack("btnSave", Site.F("TxtLinceNum", "测A401", "DDLWarehouse", Option(add, "北京仓"))).Html);

            Page list = SearchVehicles(site, "", "测A4");
            Assert.Contains("<td>测A401</td><td>北京仓</td>", list.Html);
            // The edit link carries the warehouse name URL-encoded and is HTML-decoded before use.
            string link = HttpUtility.HtmlDecode(Regex.Match(list.Html, @"VehicleToPopup\.aspx\?Mode=EDIT[^""]*").Value);
            Page edit = site.Get("App/Base/" + link);
            Assert.Equal("测A401", edit.Fields()["TxtLinceNum"]);
            Assert.Equal(Option(edit, "北京仓"), edit.Fields()["DDLWarehouse"]);
            // a link whose warehouse is no longer among the user's opens with no warehouse chosen
            Assert.Equal("", site.Get("App/Base/" + link.Replace(HttpUtility.UrlEncode("北京仓"), HttpUtility.UrlEncode("广州仓"))).Fields()["DDLWarehouse"]);
            Assert.Contains("编辑成功", edit.PostBack("btnSave", Site.F("TxtLinceNum", "测A402", "DDLWarehouse", Option(edit, "上海仓"))).Html);
            // After the edit the vehicle is found under WH01, the value of the 上海仓 option chosen
            // above.
            Assert.Equal(new[] { "测A402" }, FirstCells(list = SearchVehicles(site, "WH01", "测A4"), "GVehicle"));

            // The remove link calls removeVehicle with the record's ID, which is then posted in
            // HidVehToID.
            string id = Regex.Match(list.Html, @"removeVehicle\((\d+)\)").Groups[1].Value;
            Assert.Contains("删除成功", list.PostBack("HidBtnRemove", Site.F("HidVehToID", id)).Html);
            Assert.Contains("没有符合条件的信息！", SearchVehicles(site, "", "测A4").Html);
        }

        private static Page SearchVTDR(Site site, string user, string license, string begin, string end, string button = "BtnSearch")
        {
            return site.Get("App/Base/VTDRManager.aspx").PostBack(button, Site.F("TxtUserID", user, "TxtLicenseNumber", license, "TxtBeginDate", begin, "TxtEndDate", end));
        }

        [Fact]
        public void DrivingRecordsByUserLicenseAndDates()
        {
            Site site = Site.LoggedOn();
            Page found = SearchVTDR(site, "driver01", "沪A001", "2026-11-01", "2026-11-30");
            // User and plate filters apply together, giving two records in the range.
            Assert.Equal(2, FirstCells(found, "GVRecords").Count);
            Assert.Contains("<td>driver01</td><td>沪A001</td><td>12000.0</td><td>12180.5</td><td>2026-11-01 10:20</td><td>300.00</td>", found.Html);
            Assert.Contains("没有符合条件的信息！", SearchVTDR(site, "driver01", "京A", "", "").Html);
        }

        [Fact]
        public void DrivingRecordDatesIncludeBothWholeDaysAndEmptyMeansNoBound()
        {
            Site site = Site.LoggedOn();
            // Using the same day as both bounds returns that day's records, driver03's being the
            // one the export shows logged at 23:59, so the end date covers the whole day.
            Assert.Equal(new[] { "driver02", "driver03" }, FirstCells(SearchVTDR(site, "", "", "2026-11-03", "2026-11-03"), "GVRecords"));
            // An empty begin date leaves the start open.
            Assert.Single(FirstCells(SearchVTDR(site, "", "", "", "2026-11-01"), "GVRecords"));
            Assert.Equal(3, FirstCells(SearchVTDR(site, "", "", "2026-11-04", ""), "GVRecords").Count);
        }

        [Fact]
        public void DrivingRecordExportIsGb2312TabSeparatedRowsOfTheQuery()
        {
            Site site = Site.LoggedOn();
            Page export = SearchVTDR(site, "driver03", "", "2026-11-01", "2026-11-30", "BtnExport");
            // The export comes back as an attachment named .xls rather than a page.
            Assert.Contains(".xls", export.Response.Content.Headers.GetValues("Content-Disposition").First());
            // The body is GB2312, so it is decoded from Body rather than read from Html; each row,
            // header included, ends in a tab and a newline, which leaves an empty last item after
            // Split.
            string[] lines = Encoding.GetEncoding("GB2312").GetString(export.Body).Split('\n');
            // A record with no fuel entry exports empty date and litre cells but 0.00 for the fuel
            // cost.
            Assert.Equal(new[]
            {
                "手机号\t车牌号\t出车前里程数\t收车里程数\t加油日期\t加油费用\t加油升数\t路桥费\t停车费\t保养费\t维修费\t其它费\t记录时间\t仓库\t",
                "driver03\t京A001\t30500.0\t30620.0\t2026-11-03 08:40:00\t410.50\t55\t40.00\t20.00\t0.00\t0.00\t0.00\t2026-11-03 23:59\tWH02\t",
                "driver03\t京A001\t30620.0\t30701.5\t\t0.00\t\t10.00\t0.00\t0.00\t0.00\t0.00\t2026-11-04 17:45\tWH02\t",
                ""
            }, lines);
            // With no matching rows the export returns the page with its message instead of a
            // file.
            Assert.Contains("没有符合条件的信息！", SearchVTDR(site, "nobody", "", "", "", "BtnExport").Html);
        }

        private static Page SearchLoads(Site site, string loadNo, string driver, string status, string begin, string end)
        {
            return site.Get("App/Base/QueryShipLoad.aspx").PostBack("BtnSearch", Site.F("TxtLoadNo", loadNo, "TxtDriverNo", driver, "DDLStatus", status, "TxtBeginDate", begin, "TxtEndDate", end));
        }

        [Fact]
        public void ShipLoadsQueryShowStatusTextAndPage()
        {
            Site site = Site.LoggedOn();
            Page all = SearchLoads(site, "", "", "", "", "");
            // 26 loads split 20 and 6; a search posted from page 2 for driver03 lists 9.
            Assert.Contains("共26条", all.Html);
            Assert.Equal(20, FirstCells(all, "GVLoadInfo").Count);
            Page second = all.PostBack("ANPager", null, "2");
            Assert.Equal(6, FirstCells(second, "GVLoadInfo").Count);
            Assert.Equal(9, FirstCells(second.PostBack("BtnSearch", Site.F("TxtDriverNo", "driver03")), "GVLoadInfo").Count);

            // Status 2 lists the refused loads in red; their order is not checked, hence the
            // OrderBy.
            Page refused = SearchLoads(site, "", "driver03", "2", "2026-11-01", "2026-11-05");
            Assert.Equal(new[] { "LD0005", "LD0011", "LD0017", "LD0023" }, FirstCells(refused, "GVLoadInfo").OrderBy(x => x));
            Assert.Contains("<td>LD0023</td><td>driver03</td><td>王师傅</td><td>京A001</td><td>WH02</td><td>2026-11-04 11:50</td><td style=\"color:Red;\">已拒收</td>", refused.Html);
            // Signed loads show in green, unsigned in gray.
            Assert.Contains("<td style=\"color:Green;\">已签收</td>", SearchLoads(site, "LD0002", "", "", "", "").Html);
            Assert.Contains("<td style=\"color:Gray;\">未签收</td>", SearchLoads(site, "LD0001", "", "", "", "").Html);
        }

        [Fact]
        public void ShipLoadDatesIncludeWholeDaysAndNoMatchSaysSo()
        {
            Site site = Site.LoggedOn();
            // One day at both ends gives the five loads of that day.
            Assert.Equal(new[] { "LD0002", "LD0007", "LD0012", "LD0017", "LD0022" },
                FirstCells(SearchLoads(site, "", "", "", "2026-11-03", "2026-11-03"), "GVLoadInfo").OrderBy(x => x));
            Assert.Equal(5, FirstCells(SearchLoads(site, "", "", "", "", "2026-11-01"), "GVLoadInfo").Count);
            Page none = SearchLoads(site, "", "", "", "2026-11-06", "");
            Assert.Contains("没有符合条件的信息！", none.Html);
            // With nothing found the grid is not rendered at all, only the message.
            Assert.DoesNotContain("GVLoadInfo", none.Html);
        }
    }
}
