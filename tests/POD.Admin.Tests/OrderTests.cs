/*
 * Tests the DM order load page, order query, order change and cancel. Also holds HTML helpers that
 * LorviVexTests reuses to find grid rows and count them. Pages are driven through Site.Get and
 * PostBack and Ajax handlers through Site.Post, and each test asserts on the returned HTML or on
 * an exported file's bytes. Several tests load, change or cancel seeded orders (DM261001,
 * DM261002, DM261010, DM261011), so their outcome depends on that data being in its starting
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace POD.Admin.Tests
{
    public class OrderTests
    {
        /// <summary>
        /// Date part of the local clock, taken once when the class is first used.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>
        /// The grid row (tr) whose cell holds exactly the given order number, or null.
        /// </summary>
        public static string Row(Page page, string orderNo)
        {
            // The tempered pattern (?:(?!</tr>).)* keeps a match inside one tr, and Singleline
            // lets it cross line breaks. The cell must hold exactly the number, so DM261001 does
            // not match a cell reading DM2610010. orderNo goes into the pattern as is, so it must
            // hold no regex metacharacters; the tested ids are letters and digits only.
            Match m = Regex.Match(page.Html, @"<tr\b(?:(?!</tr>).)*<td>" + orderNo + @"</td>(?:(?!</tr>).)*</tr>", RegexOptions.Singleline);
            return m.Success ? m.Value : null;
        }

        public static int GridRows(Page page)
        {
            // Counts tr elements holding a cell of two capitals followed by digits, such as
            // DM261001. The lazy quantifier stops at the first such cell, so a row counts once
            // even with two of them (an order number and an SO source number), and header or pager
            // rows without one are skipped.
            return Regex.Matches(page.Html, @"<tr\b(?:(?!</tr>).)*?<td>[A-Z]{2}\d+</td>", RegexOptions.Singleline).Count;
        }

        public static Page SearchDM(Site site, Dictionary<string, string> filters)
        {
            // Blank dates mean no date limit here: a test below finds a six-day-old order with
            // them. filters override these fields through the indexer.
            Dictionary<string, string> fields = new Dictionary<string, string> { { "TxtBeginDate", "" }, { "TxtEndDate", "" } };
            foreach (var f in filters) fields[f.Key] = f.Value;
            return site.Get("App/Base/OrderLoad.aspx").PostBack("BtnSearch", fields);
        }

        public static Page QueryOrders(Site site, string orderNo)
        {
            // Always starts from a fresh GET, so filters from an earlier query page never carry
            // over.
            return site.Get("App/Base/QueryOrder.aspx").PostBack("BtnSearch", new Dictionary<string, string> { { "TxtOrderNo", orderNo } });
        }

        [Fact]
        public void OrderLoadLoadsTwoTickedDMOrdersOntoTheChosenDriver()
        {
            Site site = Site.LoggedOn();
            // ChkOrder checkboxes are counted below to confirm that only the two seeded orders are
            // offered for loading.
            Page found = site.Get("App/Base/OrderLoad.aspx").PostBack("BtnSearch", new Dictionary<string, string> {
                { "DDLWarehouse", "WH01" }, { "DDLProject", "PJ01" }, { "TxtShipToAttentionto", "赵" }, { "TxtShipToAddress", "徐汇" },
                { "TxtBeginDate", Today }, { "TxtEndDate", Today } });
            Assert.NotNull(Row(found, "DM261001"));
            Assert.NotNull(Row(found, "DM261002"));
            Assert.Equal(2, Regex.Matches(found.Html, "name=\"ChkOrder\"").Count);

            // Uses the same comma-joined, trailing-comma id list as the LorviVex handler but sends
            // no uuid or vehicle.
            Page answer = site.Post("App/Base/Ajax/OrderLoadAjax.aspx", new Dictionary<string, string> { { "orderid", "DM261001,DM261002," }, { "userid", "driver02" } });
            Assert.Equal("{\"result\": \"success\",\"info\":\"OK\"}", answer.Html);

            // After the load, both orders leave the refreshed list, and QueryOrder shows each as
            // unsigned with the chosen driver.
            Page refreshed = found.PostBack("HidBtnRefresh");
            Assert.Null(Row(refreshed, "DM261001"));
            Assert.Contains("没有符合条件的信息", refreshed.Html);
            foreach (string id in new[] { "DM261001", "DM261002" })
            {
                string row = Row(QueryOrders(site, id), id);
                Assert.Contains("未签收", row);
                Assert.Contains("driver02(李师傅)", row);
            }
        }

        [Fact]
        public void QueryOrderFiltersPagesAndExportsTheMatchingOrders()
        {
            Site site = Site.LoggedOn();
            Page all = site.Get("App/Base/QueryOrder.aspx").PostBack("BtnSearch");
            // The total is read from the pager text. More than 20 in total with 20 rows shown
            // means the page size is 20.
            int total = int.Parse(Regex.Match(all.Html, @"共(\d+)条").Groups[1].Value);
            Assert.True(total > 20);
            Assert.Equal(20, GridRows(all));
            // The second page holds the rest up to 20; e.g. 27 in total gives 7 rows.
            Page second = all.PostBack("ANPager", null, "2");
            Assert.Contains("第2/", second.Html);
            Assert.Equal(Math.Min(20, total - 20), GridRows(second));
            // A new search made from page 2 still finds the single DM261012 row, so searching is
            // not limited to the current page.
            Assert.Equal(1, GridRows(second.PostBack("BtnSearch", Site.F("TxtOrderNo", "DM261012"))));

            // a warehouse's POD users are listed after choosing it
            Page chosen = all.PostBack("DDLWarehouse", new Dictionary<string, string> { { "DDLWarehouse", "WH02" } });
            // The same dictionary is posted again for the export, so the grid and the file use
            // identical criteria.
            Dictionary<string, string> filter = new Dictionary<string, string> { { "DDLPodUser", "driver03" }, { "DDLStatus", "1" },
                { "DDLProject", "PJ01" }, { "TxtBeginDate", DateTime.Now.AddDays(-10).ToString("yyyy-MM-dd") }, { "TxtEndDate", Today } };
            Page signed = chosen.PostBack("BtnSearch", filter);
            int count = int.Parse(Regex.Match(signed.Html, @"共(\d+)条").Groups[1].Value);
            // The filters combine: every counted row must show the signed status, driver03, and
            // the WH02 warehouse and project cells.
            Assert.True(count > 0 && count < total);
            Assert.Equal(count, Regex.Matches(signed.Html, ">已签收</td>").Count);
            Assert.Equal(count, Regex.Matches(signed.Html, @"<td>driver03\(王师傅\)</td>").Count);
            Assert.Equal(count, Regex.Matches(signed.Html, "<td>北京仓</td><td>家电配送</td>").Count);
            Assert.Equal(1, GridRows(QueryOrders(site, "DM261012")));

            // The export body is GB2312 tab-separated text. Splitting on newlines with empty
            // entries removed keeps a trailing newline from adding a line, so the line count is
            // one header plus one line per order found.
            Page export = chosen.PostBack("BtnExport", filter);
            Assert.Contains("attachment", export.Response.Content.Headers.ContentDisposition.ToString());
            string[] lines = Encoding.GetEncoding("GB2312").GetString(export.Body).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(16, lines[0].Split('\t').Length);
            Assert.StartsWith("订单号\t源头单号\t仓库\t项目\t状态", lines[0]);
            Assert.Equal(count + 1, lines.Length);
            Assert.All(lines.Skip(1), l => Assert.Contains("\t北京仓\t家电配送\t已签收\t", l));
        }

        [Fact]
        public void OrderChangeSetsANewDriverAndPhoneOnAnUnsignedOrder()
        {
            Site site = Site.LoggedOn();
            // The change page shows the current driver with full-width parentheses and posts to
            // ChangeOrderAjax.
            Page change = site.Get("App/Base/OrderChange.aspx?shipmentid=DM261010");
            Assert.Contains("driver01（张师傅）", change.Html);
            Assert.Contains("Ajax/ChangeOrderAjax.aspx", change.Html);
            Page answer = site.Post("App/Base/Ajax/ChangeOrderAjax.aspx", new Dictionary<string, string> {
                { "shipmentid", "DM261010" }, { "poduser", "driver02" }, { "shiptophone", "13911112222" } });
            Assert.Equal("{\"result\": \"success\",\"info\":\"OK\"}", answer.Html);
            string row = Row(QueryOrders(site, "DM261010"), "DM261010");
            Assert.Contains("driver02(李师傅)", row);
            Assert.Contains("<td>13911112222</td>", row);
        }

        [Fact]
        public void CancelLoadMakesTheDMOrderLoadableAgain()
        {
            Site site = Site.LoggedOn();
            // DM261011 starts loaded: it is absent from the DM load list and has a cancelLoad link
            // on QueryOrder. DM orders are cancelled through the LorviVex Ajax page too.
            Assert.Null(Row(SearchDM(site, new Dictionary<string, string> { { "TxtOrderNo", "DM261011" } }), "DM261011"));
            Assert.Contains("cancelLoad('DM261011')", Row(QueryOrders(site, "DM261011"), "DM261011"));
            Page answer = site.Post("App/Base/Ajax/LoadOrderLorviVexAjax.aspx", new Dictionary<string, string> { { "optype", "CancleLoad" }, { "orderid", "DM261011" } });
            Assert.Equal("{\"result\": \"success\",\"info\":\"OK\"}", answer.Html);
            // After the cancel, the order leaves QueryOrder and returns to the load list.
            Assert.Contains("没有符合条件的信息", QueryOrders(site, "DM261011").Html);
            Assert.NotNull(Row(SearchDM(site, new Dictionary<string, string> { { "TxtOrderNo", "DM261011" } }), "DM261011"));
        }

        [Fact]
        public void SignedOrdersOfferNoActionsAndRefuseChangeCancelAndReload()
        {
            Site site = Site.LoggedOn();
            // Only unsigned rows get the change and cancel links.
            string signed = Row(QueryOrders(site, "DM261012"), "DM261012");
            Assert.Contains("已签收", signed);
            Assert.DoesNotContain("OrderChange.aspx", signed);
            Assert.DoesNotContain("cancelLoad", signed);
            string unsigned = Row(QueryOrders(site, "DM260010"), "DM260010");
            Assert.Contains("OrderChange.aspx?shipmentid=DM260010", unsigned);
            Assert.Contains("cancelLoad('DM260010')", unsigned);

            // The handlers refuse on their own as well: changing a signed order, changing to op
            // (not a POD account), cancelling a signed order and reloading a loaded order each
            // return an error, and DM261012 stays signed.
            Assert.Equal("{\"result\": \"error\",\"info\":\"订单不存在或已签收，不能变更！\"}", site.Post("App/Base/Ajax/ChangeOrderAjax.aspx",
                new Dictionary<string, string> { { "shipmentid", "DM261012" }, { "poduser", "driver02" }, { "shiptophone", "1" } }).Html);
            Assert.Equal("{\"result\": \"error\",\"info\":\"POD账号不存在！\"}", site.Post("App/Base/Ajax/ChangeOrderAjax.aspx",
                new Dictionary<string, string> { { "shipmentid", "DM260010" }, { "poduser", "op" }, { "shiptophone", "1" } }).Html);
            Assert.Contains("\"error\"", site.Post("App/Base/Ajax/LoadOrderLorviVexAjax.aspx",
                new Dictionary<string, string> { { "optype", "CancleLoad" }, { "orderid", "DM261012" } }).Html);
            Assert.Equal("{\"result\": \"error\",\"info\":\"订单DM261012已装载！\"}", site.Post("App/Base/Ajax/OrderLoadAjax.aspx",
                new Dictionary<string, string> { { "orderid", "DM261012," }, { "userid", "driver02" } }).Html);
            Assert.Contains("已签收", Row(QueryOrders(site, "DM261012"), "DM261012"));
        }

        [Fact]
        public void AdminsSeeOnlyOrdersOfTheirRightsAndNotThoseAlreadyLoaded()
        {
            Site manager = Site.LoggedOn();
            // Blank filters list every loadable order within the admin's rights.
            Page list = SearchDM(manager, new Dictionary<string, string>());
            Assert.NotNull(Row(list, "DM261006"));
            Assert.NotNull(Row(list, "DM261003"));
            Assert.Null(Row(list, "DM261004"));   // WH03
            Assert.Null(Row(list, "DM261005"));   // PJ03
            Assert.Null(Row(list, "DM260010"));   // already in POD
            // Even a search by its own number does not bring back an order already in POD.
            Assert.Null(Row(SearchDM(manager, new Dictionary<string, string> { { "TxtOrderNo", "DM260010" } }), "DM260010"));

            // op sees a narrower set: DM261006 but not DM261003, and on QueryOrder only one
            // warehouse and one project.
            Site op = Site.LoggedOn("op", "op");
            Page opList = SearchDM(op, new Dictionary<string, string>());
            Assert.NotNull(Row(opList, "DM261006"));
            Assert.Null(Row(opList, "DM261003"));
            Page opOrders = op.Get("App/Base/QueryOrder.aspx").PostBack("BtnSearch");
            Assert.Contains("<td>上海仓</td><td>家电配送</td>", opOrders.Html);
            Assert.DoesNotContain("北京仓", opOrders.Html);
            Assert.DoesNotContain("快消配送", opOrders.Html);
        }

        [Fact]
        public void LoadListFiltersByOrderNoAddressAndDates()
        {
            Site site = Site.LoggedOn();
            // A one-day window six days back catches DM261006 but not DM261003, and a window
            // starting today leaves DM261006 out.
            string day = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd");
            Page old = SearchDM(site, new Dictionary<string, string> { { "TxtBeginDate", day }, { "TxtEndDate", day } });
            Assert.NotNull(Row(old, "DM261006"));
            Assert.Null(Row(old, "DM261003"));
            Assert.Null(Row(SearchDM(site, new Dictionary<string, string> { { "TxtBeginDate", Today } }), "DM261006"));
            Page byAddress = SearchDM(site, new Dictionary<string, string> { { "TxtShipToAddress", "莘庄" } });
            // A single ChkOrder checkbox shows that the address filter and the order number filter
            // each narrow the list to one order.
            Assert.Single(Regex.Matches(byAddress.Html, "name=\"ChkOrder\""));
            Page byNo = SearchDM(site, new Dictionary<string, string> { { "TxtOrderNo", "DM261003" } });
            Assert.Single(Regex.Matches(byNo.Html, "name=\"ChkOrder\""));
            Assert.NotNull(Row(byNo, "DM261003"));
        }
    }
}
