/*
 * Drives the LorviVex load page end to end through Site and Page. A search posts filters to
 * OrderLoadLorviVex.aspx, and the found page's HidUUID ties a later Ajax load or a HidBtnRefresh
 * postback to that search. Results are then checked on QueryOrder.aspx and directly in the
 * lorvivex.loadinfo table. Each test logs on afresh and uses seeded orders such as
 * LV271001..LV271003; loading one removes it from later load searches, so the tests depend on that
 * data being in its starting state. Row lookup and row counting come from OrderTests.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace POD.Admin.Tests
{
    public class LorviVexTests
    {
        /// <summary>
        /// Date part of the local clock, taken once when the class is first used, in the yyyy-MM-dd
        /// form that the date text boxes are filled with.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>
        /// Uses a default window from three days ago to today, and the dictionary indexer lets each
        /// filter override a date or add a field. Example: passing TxtBeginDate=Today narrows the
        /// window to today only.
        /// </summary>
        private static Page Search(Site site, Dictionary<string, string> filters)
        {
            Dictionary<string, string> fields = new Dictionary<string, string> { { "TxtBeginDate", DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd") }, { "TxtEndDate", Today } };
            foreach (var f in filters) fields[f.Key] = f.Value;
            return site.Get("App/Base/OrderLoadLorviVex.aspx").PostBack("BtnSearch", fields);
        }

        /// <summary>
        /// ids is a comma-joined list, which the tests send with a trailing comma, e.g.
        /// "LV271001,LV271002,". The uuid is the HidUUID of the search that produced found.
        /// </summary>
        private static Page Load(Site site, Page found, string ids, string driver, string vehicle)
        {
            return site.Post("App/Base/Ajax/LoadOrderLorviVexAjax.aspx", new Dictionary<string, string> {
                { "orderid", ids }, { "userid", driver }, { "uuid", found.Fields()["HidUUID"] }, { "linceid", vehicle } });
        }

        /// <summary>
        /// What the LorviVex stand-in received for a source order: driver, driver name, vehicle.
        /// </summary>
        private static object Received(string sourceOrder)
        {
            // Inside PostgreSQL string_agg, a record with any null column concatenates to null and
            // is left out. Records are joined with commas, so a second record for the same source
            // order would show up after a comma.
            return Site.Db("select string_agg(shipmentid || '|' || driverno || '|' || drivername || '|' || licensenum || '|'"
                + " || case when loadtime is null then '' else 'time' end, ',') from lorvivex.loadinfo where sourceorder = @id", sourceOrder);
        }

        [Fact]
        public void LoadingTwoLorviVexOrdersAssignsDriverAndVehicleAndPostsThemToLorviVex()
        {
            Site site = Site.LoggedOn();
            // The empty attention-to value is sent explicitly, and the begin date is narrowed to
            // today so that only the two seeded orders match.
            Page found = Search(site, new Dictionary<string, string> { { "DDLWarehouse", "WH01" }, { "DDLProject", "PJ01" },
                { "TxtCarrier", "安能" }, { "TxtShipToAddress", "上海" }, { "TxtShipToAttentionto", "" }, { "TxtBeginDate", Today } });
            Assert.NotNull(OrderTests.Row(found, "LV271001"));
            Assert.NotNull(OrderTests.Row(found, "LV271002"));
            Assert.Equal(2, OrderTests.GridRows(found));
            Assert.Contains("<option value=\"沪A001\">", found.Html);

            // Both ids go in one call, and the JSON text is compared exactly, including its
            // spacing.
            Assert.Equal("{\"result\": \"success\",\"info\":\"OK\"}", Load(site, found, "LV271001,LV271002,", "driver01", "沪A001").Html);
            // The refresh re-reads the same search, which now finds no rows because loaded orders
            // leave the load list.
            Page refreshed = found.PostBack("HidBtnRefresh");
            Assert.Equal(0, OrderTests.GridRows(refreshed));
            Assert.Contains("没有符合条件的信息", refreshed.Html);

            // The query is made by the source order SO371002 but the row is picked by shipment
            // LV271002, so QueryOrder also matches source order numbers.
            string row = OrderTests.Row(OrderTests.QueryOrders(site, "SO371002"), "LV271002");
            Assert.Contains("<td>SO371002</td>", row);
            Assert.Contains("<td>driver01(张师傅)</td>", row);
            Assert.Contains("<td>沪A001</td>", row);
            Assert.Contains("未签收", row);
            // Equality rather than Contains proves each order reached loadinfo exactly once, with
            // the chosen driver and vehicle and a set load time.
            Assert.Equal("LV271001|driver01|张师傅|沪A001|time", Received("SO371001"));
            Assert.Equal("LV271002|driver01|张师傅|沪A001|time", Received("SO371002"));
        }

        [Fact]
        public void CancellingALoadedLorviVexOrderMakesItLoadableAgain()
        {
            Site site = Site.LoggedOn();
            Page found = Search(site, new Dictionary<string, string> { { "TxtOrderNo", "LV271003" } });
            Assert.Equal(1, OrderTests.GridRows(found));
            Assert.Contains("\"success\"", Load(site, found, "LV271003,", "driver03", "京AL2001").Html);
            Assert.Equal(0, OrderTests.GridRows(Search(site, new Dictionary<string, string> { { "TxtOrderNo", "LV271003" } })));
            Assert.Contains("<td>京AL2001</td>", OrderTests.Row(OrderTests.QueryOrders(site, "LV271003"), "LV271003"));

            // With optype CancleLoad, the same Ajax page cancels instead of loading and takes only
            // orderid.
            Page answer = site.Post("App/Base/Ajax/LoadOrderLorviVexAjax.aspx", new Dictionary<string, string> { { "optype", "CancleLoad" }, { "orderid", "LV271003" } });
            Assert.Equal("{\"result\": \"success\",\"info\":\"OK\"}", answer.Html);
            Assert.NotNull(OrderTests.Row(Search(site, new Dictionary<string, string> { { "TxtOrderNo", "LV271003" } }), "LV271003"));
            // An empty orderid gets an error JSON rather than success.
            Assert.Equal("{\"result\": \"error\",\"info\":\"选中订单号为空\"}", site.Post("App/Base/Ajax/LoadOrderLorviVexAjax.aspx",
                new Dictionary<string, string> { { "optype", "CancleLoad" }, { "orderid", "" } }).Html);
        }

        [Fact]
        public void CarrierFilterAndRefreshReadTheSnapshotOfTheSearch()
        {
            Site site = Site.LoggedOn();
            Page found = Search(site, new Dictionary<string, string> { { "TxtCarrier", "德邦" } });
            int rows = OrderTests.GridRows(found);
            Assert.True(rows > 0);
            // Every grid row must carry the full carrier name even though the filter holds only a
            // shorter text.
            Assert.Equal(rows, Regex.Matches(found.Html, "<td>德邦物流</td>").Count);
            Assert.DoesNotContain("顺丰速运", found.Html);
            Assert.DoesNotContain("<td>WH03</td>", found.Html);
            Assert.DoesNotContain("<td>PJ03</td>", found.Html);

            // the refresh lists what that search found, whatever the filters say now
            Page refreshed = found.PostBack("HidBtnRefresh", new Dictionary<string, string> { { "TxtCarrier", "顺丰" } });
            Assert.Equal(rows, Regex.Matches(refreshed.Html, "<td>德邦物流</td>").Count);
            // A refresh keeps the HidUUID. A new BtnSearch gets a new one and applies the carrier
            // text that was posted on the refresh, so the other carrier's rows replace the earlier
            // ones.
            Assert.Equal(found.Fields()["HidUUID"], refreshed.Fields()["HidUUID"]);
            Page other = refreshed.PostBack("BtnSearch");
            Assert.NotEqual(found.Fields()["HidUUID"], other.Fields()["HidUUID"]);
            Assert.Contains("<td>顺丰速运</td>", other.Html);
            Assert.DoesNotContain("<td>德邦物流</td>", other.Html);
        }

        [Fact]
        public void VehicleListIsThatOfTheLastSearchedWarehouseEvenWithoutVehicles()
        {
            // an admin of 上海仓 and of a new warehouse that has no vehicles yet
            Site.Db("insert into warehouses (warehouse, warehousename) values (@id, '新仓')", "WH09");
            // The repeated @id makes the user id double as the password, which the LoggedOn call
            // below relies on.
            Site.Db("insert into users (userid, pwd, username, userstatus, usertype, userrole, createuser, expiredate)"
                + " values (@id, @id, '新仓经理', '1', '0', 'Admin', 'system', '2099-12-31')", "wh09admin");
            // This cross join gives the user one row for each of WH01 and WH09.
            Site.Db("insert into user_warehouses (userid, warehouseid) select u.id, w.id from users u, warehouses w"
                + " where u.userid = @id and w.warehouse in ('WH01', 'WH09')", "wh09admin");
            // With no condition on projects, the user gets every project.
            Site.Db("insert into user_projects (userid, projectid) select u.id, p.id from users u, projects p where u.userid = @id", "wh09admin");
            Site site = Site.LoggedOn("wh09admin", "wh09admin");
            Page found = Search(site, new Dictionary<string, string> { { "DDLWarehouse", "WH01" } });
            Assert.Contains("<option value=\"沪A001\">", found.Html);
            // The last search has no warehouse, yet its vehicle list must stay that of WH09, which
            // has no vehicles, and must not fall back to WH01's list.
            Page other = found.PostBack("BtnSearch", new Dictionary<string, string> { { "DDLWarehouse", "WH09" } }).PostBack("BtnSearch", new Dictionary<string, string> { { "DDLWarehouse", "" } });
            Assert.True(OrderTests.GridRows(other) > 0);
            // Matches a DDLVehicle select whose only child is the placeholder option, with any
            // whitespace between the tags.
            Assert.Matches("<select[^>]*DDLVehicle[^>]*>\\s*<option[^>]*>---请选择---</option>\\s*</select>", other.Html);
        }
    }
}
