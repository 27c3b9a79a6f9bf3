/*
 * Finds the LorviVex orders that the administrator may load and keeps each search in the POD
 * lorvivex_snapshot table, keyed by a guid the caller supplies. Selected orders are then turned
 * into POD orders. The first GetNeedLoadLorviVexOrders overload queries the LorviVex database and
 * writes the snapshot. The second overload and GetLoadOrderInfo read only the snapshot, so they
 * see what the search returned, not the current LorviVex data. OrderLoad deletes each loaded order
 * from its snapshot, and PostOrderInfo copies driver and vehicle data of loaded orders into the
 * LorviVex loadinfo table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// LorviVex（承运商系统）订单装载
    /// </summary>
    public partial class LorviVexApp
    {
        /// <summary>
        /// This list is shared by the LorviVex query, the snapshot insert (where it is also turned
        /// into parameter names) and the snapshot reads. A column added here must exist in both
        /// tables.
        /// </summary>
        private const string SnapshotColumns = "shipmentid, sourceorder, carrier, shiptoname, shiptoaddress1, shiptoattentionto, shiptophonenum,"
            + " loadingtime, delhour, arrivetime, project, warehouse, createtime";

        /// <summary>
        /// 管理员仓库、项目权限内尚未装载的LorviVex订单，结果按查询guid保存为快照；结束日期不含当天
        /// </summary>
        public DataTable GetNeedLoadLorviVexOrders(int adminId, string warehouse, string project, string orderNo, string shipToAddress, string attentionTo, string beginDate, string endDate, string guid, string carrier)
        {
            BaseApp app = new BaseApp();
            // The administrator's warehouses limit both the lookup of loaded orders and the
            // LorviVex search.
            string[] warehouses = BaseApp.ColumnValues(app.GetUserWarehouses(adminId), "warehouse");
            // LorviVex是另一台服务器：先取POD中已装载的订单号，再在LorviVex中排除
            string[] loaded = BaseApp.ColumnValues(DbHelper.Query(DbHelper.POD,
                "select shipmentid from orders where islorvivexorder = '1' and warehouse = any(@whs)", "whs", warehouses), "shipmentid");
            // Array parameters are matched with = any(...). With an empty loaded list, 'not
            // (shipmentid = any(...))' is true for every row. An empty warehouse or project list
            // returns no rows. Text filters use position(...) > 0, which is a substring test
            // without wildcard characters. Unlike the other date filters, the end date is
            // exclusive here, so an end of day D stops at the midnight that starts D.
            DataTable dt = DbHelper.Query(DbHelper.LorviVex, "select " + SnapshotColumns + " from orders"
                + " where warehouse = any(@whs) and project = any(@pjs) and not (shipmentid = any(@loaded))"
                + " and (@warehouse = '' or warehouse = @warehouse) and (@project = '' or project = @project)"
                + " and (@orderno = '' or shipmentid = @orderno or sourceorder = @orderno)"
                + " and (@address = '' or position(@address in shiptoaddress1) > 0)"
                + " and (@attention = '' or position(@attention in shiptoattentionto) > 0)"
                + " and (@carrier = '' or position(@carrier in carrier) > 0)"
                + " and (@begin::timestamp is null or createtime >= @begin::timestamp)"
                + " and (@end::timestamp is null or createtime < @end::timestamp) order by createtime, shipmentid",
                "whs", warehouses, "pjs", BaseApp.ColumnValues(app.GetUserProjects(adminId), "project"), "loaded", loaded,
                "warehouse", warehouse ?? "", "project", project ?? "", "orderno", orderNo ?? "", "address", shipToAddress ?? "",
                "attention", attentionTo ?? "", "carrier", carrier ?? "", "begin", DbHelper.Date(beginDate), "end", DbHelper.Date(endDate));
            // Each returned row is written to the snapshot under the guid, with one insert and one
            // connection per row. An error part way through leaves the rows written before it in
            // place.
            foreach (DataRow dr in dt.Rows)
            {
                // Parameters are named after the columns, so they match the placeholders built
                // from SnapshotColumns. For example, 'shipmentid, sourceorder' becomes
                // '@shipmentid, @sourceorder'.
                List<object> args = new List<object> { "uuid", guid };
                foreach (DataColumn dc in dt.Columns)
                {
                    args.Add(dc.ColumnName);
                    args.Add(dr[dc]);
                }
                DbHelper.Execute(DbHelper.POD, "insert into lorvivex_snapshot (uuid, " + SnapshotColumns + ") values (@uuid, @"
                    + SnapshotColumns.Replace(", ", ", @") + ")", args.ToArray());
            }
            return dt;
        }

        /// <summary>
        /// 按查询guid读回快照中尚未装载的订单
        /// </summary>
        public DataTable GetNeedLoadLorviVexOrders(string uuid)
        {
            // Uses the same order as the search, so a re-read lists the rows as they were first
            // shown.
            return DbHelper.Query(DbHelper.POD, "select " + SnapshotColumns + " from lorvivex_snapshot where uuid = @uuid order by createtime, shipmentid", "uuid", uuid);
        }

        /// <summary>
        /// 快照中选中的订单（ids为逗号分隔的订单号）
        /// </summary>
        public DataTable GetLoadOrderInfo(string uuid, string ids)
        {
            // ids is split on commas without trimming, so 'SO1,SO2,' adds an empty id that matches
            // nothing. A null ids throws.
            return DbHelper.Query(DbHelper.POD, "select " + SnapshotColumns + " from lorvivex_snapshot where uuid = @uuid and shipmentid = any(@ids)",
                "uuid", uuid, "ids", ids.Split(','));
        }

        /// <summary>
        /// 生成POD订单（LorviVex订单，带车牌），并从该查询的快照中移除
        /// </summary>
        public void OrderLoad(OrderBaseInfo order, string uuid)
        {
            // The POD order is created first. If that call throws, the snapshot row is not deleted
            // and the order stays selectable.
            new BaseApp().OrderLoad(order);
            DbHelper.Execute(DbHelper.POD, "delete from lorvivex_snapshot where uuid = @uuid and shipmentid = @id", "uuid", uuid, "id", order.ShipmentID);
        }

        /// <summary>
        /// 把已装载订单的司机、车辆、装载时间发送给LorviVex
        /// </summary>
        public void PostOrderInfo(string sourceOrder)
        {
            // Every POD row flagged islorvivexorder '1' with this source order is copied, one
            // insert each. The POD create_time is sent as the load time.
            DataTable dt = DbHelper.Query(DbHelper.POD, "select shipmentid, sourceorder, driver_no, driver_name, licensenum, create_time from orders"
                + " where sourceorder = @source and islorvivexorder = '1'", "source", sourceOrder);
            foreach (DataRow dr in dt.Rows)
                DbHelper.Execute(DbHelper.LorviVex, "insert into loadinfo (shipmentid, sourceorder, driverno, drivername, licensenum, loadtime)"
                    + " values (@id, @source, @driverno, @drivername, @license, @loadtime)", "id", dr["shipmentid"], "source", dr["sourceorder"],
                    "driverno", dr["driver_no"], "drivername", dr["driver_name"], "license", dr["licensenum"], "loadtime", dr["create_time"]);
        }
    }
}
