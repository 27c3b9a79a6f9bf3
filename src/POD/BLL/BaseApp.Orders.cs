/*
 * Moves orders from the DM database into the POD database and queries them back.
 * GetNeedLoadDMOrders lists DM orders within the admin's warehouse and project rights that POD
 * does not yet hold. GetLoadOrderInfo reads the selected ones, and OrderLoad inserts one into POD
 * assigned to a driver. GetOrders pages or exports POD orders under the same rights, while
 * ChangeOrder and CancleOrderLoad act only on orders whose shipment_status is 0. Optional text
 * filters are passed as empty strings and dates as null, which the SQL reads as no limit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// DM订单装载与订单查询
    /// </summary>
    public partial class BaseApp
    {
        /// <summary>
        /// This column list is shared so the candidate list and the selected-order read return the
        /// same shape. GetNeedLoadDMOrders appends createtime to it for sorting and date filtering.
        /// </summary>
        private const string DMLoadColumns = "shipmentid, shiptoname, shiptoaddress1, shiptoattentionto, shiptophonenum, loadingtime, delhour, arrivetime, project, warehouse";

        /// <summary>
        /// 管理员仓库、项目权限内尚未装载到POD的DM订单；日期为空表示不限
        /// </summary>
        public DataTable GetNeedLoadDMOrders(string adminId, string warehouse, string project, string orderNo, string shipToAddress, string attentionTo, string beginDate, string endDate)
        {
            // adminId must be an integer string; int.Parse throws on null or any other text.
            int id = int.Parse(adminId);
            string[] warehouses = ColumnValues(GetUserWarehouses(id), "warehouse");
            // DM是另一台服务器：先取POD中已装载的订单号，再在DM中排除
            string[] loaded = ColumnValues(DbHelper.Query(DbHelper.POD, "select shipmentid from orders where warehouse = any(@whs)", "whs", warehouses), "shipmentid");
            // Each optional filter is written as @p = '' or ..., so an empty string turns it off,
            // and a null date parameter removes that bound. Address and attention match as
            // substrings through position(). The end bound adds one day, so an end date of day D
            // includes all of D. An empty loaded array lets every row through, because any() over
            // an empty array is false and its negation is true. An admin with no warehouses gets
            // no rows.
            return DbHelper.Query(DbHelper.DM, "select " + DMLoadColumns + ", createtime from orders"
                + " where warehouse = any(@whs) and project = any(@pjs) and not (shipmentid = any(@loaded))"
                + " and (@warehouse = '' or warehouse = @warehouse) and (@project = '' or project = @project)"
                + " and (@orderno = '' or shipmentid = @orderno) and (@address = '' or position(@address in shiptoaddress1) > 0)"
                + " and (@attention = '' or position(@attention in shiptoattentionto) > 0)"
                + " and (@begin::timestamp is null or createtime >= @begin::timestamp)"
                + " and (@end::timestamp is null or createtime < @end::timestamp + interval '1 day') order by createtime, shipmentid",
                "whs", warehouses, "pjs", ColumnValues(GetUserProjects(id), "project"), "loaded", loaded,
                "warehouse", warehouse ?? "", "project", project ?? "", "orderno", orderNo ?? "", "address", shipToAddress ?? "",
                "attention", attentionTo ?? "", "begin", DbHelper.Date(beginDate), "end", DbHelper.Date(endDate));
        }

        /// <summary>
        /// 选中的DM订单（ids为逗号分隔的订单号）
        /// </summary>
        public DataTable GetLoadOrderInfo(string ids)
        {
            // Each comma-separated piece is matched exactly as it stands; a null ids throws.
            return DbHelper.Query(DbHelper.DM, "select " + DMLoadColumns + " from orders where shipmentid = any(@ids)", "ids", ids.Split(','));
        }

        /// <summary>
        /// 生成分配给司机的POD订单；订单已在POD中时抛出异常
        /// </summary>
        public void OrderLoad(OrderBaseInfo order)
        {
            // on conflict do nothing makes a duplicate shipment id insert zero rows instead of
            // failing, and the n < 1 check turns that into the already-loaded exception.
            // ShipmentStatus defaults to 0 when null and must otherwise parse as an integer.
            // Missing text fields are stored as empty strings, and IsLorviVexOrder is stored as
            // "0".
            int n = DbHelper.Execute(DbHelper.POD, "insert into orders (shipmentid, sourceorder, warehouse, project, shiptoname, shiptoaddress, attentionto,"
                + " attentionto_phone, driver_no, driver_name, licensenum, islorvivexorder, shipment_status, loading_time, delhour, arrive_time)"
                + " values (@id, @source, @warehouse, @project, @name, @address, @attention, @phone, @driverno, @drivername, @license, @lorvivex,"
                + " @status, @loading::timestamp, @delhour, @arrive::timestamp) on conflict (shipmentid) do nothing",
                "id", order.ShipmentID, "source", order.SourceOrder ?? "", "warehouse", order.Warehouse, "project", order.Project,
                "name", order.ShipToName ?? "", "address", order.ShipToAddress ?? "", "attention", order.AttentionTo ?? "",
                "phone", order.AttentionToPhone ?? "", "driverno", order.DriverNo, "drivername", order.DriverName ?? "",
                "license", order.LicenseNum ?? "", "lorvivex", order.IsLorviVexOrder ?? "0", "status", int.Parse(order.ShipmentStatus ?? "0"),
                "loading", DbHelper.Date(order.LoadingTime), "delhour", order.DelHour ?? "", "arrive", DbHelper.Date(order.ArriveTime));
            if (n < 1)
                throw new Exception("订单" + order.ShipmentID + "已装载！");
        }

        public DataTable GetOrders(int adminId, string orderNo, string warehouse, string project, string podUserId, string status, string beginDate, string endDate, int pagesize, int pageindex, out int pagecount, out int counts)
        {
            // Paging and both counts come from QueryPage over the shared OrdersSql. Shipment id
            // breaks ties within the same create_time, so the row order is fully determined.
            return DbHelper.QueryPage(DbHelper.POD, OrdersSql, "o.create_time desc, o.shipmentid", pagesize, pageindex, out pagecount, out counts,
                OrdersArgs(adminId, orderNo, warehouse, project, podUserId, status, beginDate, endDate));
        }

        /// <summary>
        /// 不分页，供导出
        /// </summary>
        public DataTable GetOrders(int adminId, string orderNo, string warehouse, string project, string podUserId, string status, string beginDate, string endDate)
        {
            // Uses the same filters and order as the paged overload but returns every matching
            // row.
            return DbHelper.Query(DbHelper.POD, OrdersSql + " order by o.create_time desc, o.shipmentid",
                OrdersArgs(adminId, orderNo, warehouse, project, podUserId, status, beginDate, endDate));
        }

        /// <summary>
        /// 管理员仓库、项目权限内的POD订单；订单号匹配POD单号或源头单号，日期按装载时间
        /// </summary>
        private const string OrdersSql = "select o.shipmentid, o.sourceorder, w.warehousename, p.projectname, o.shipment_status, o.modify_time,"
            + " o.shiptoname, o.attentionto, o.attentionto_phone, o.create_time, o.loading_time, o.delhour, o.arrive_time,"
            + " o.driver_no || '(' || o.driver_name || ')' as poduser, o.licensenum"
            + " from orders o join warehouses w on w.warehouse = o.warehouse join projects p on p.project = o.project"
            + " where w.id in (select warehouseid from user_warehouses where userid = @adminid)"
            + " and p.id in (select projectid from user_projects where userid = @adminid)"
            + " and (@orderno = '' or o.shipmentid = @orderno or o.sourceorder = @orderno)"
            + " and (@warehouse = '' or o.warehouse = @warehouse) and (@project = '' or o.project = @project)"
            + " and (@poduser = '' or o.driver_no = @poduser) and (@status = '' or o.shipment_status::text = @status)"
            + " and (@begin::timestamp is null or o.create_time >= @begin::timestamp)"
            + " and (@end::timestamp is null or o.create_time < @end::timestamp + interval '1 day')";

        private static object[] OrdersArgs(int adminId, string orderNo, string warehouse, string project, string podUserId, string status, string beginDate, string endDate)
        {
            return new object[] { "adminid", adminId, "orderno", orderNo ?? "", "warehouse", warehouse ?? "", "project", project ?? "",
                "poduser", podUserId ?? "", "status", status ?? "", "begin", DbHelper.Date(beginDate), "end", DbHelper.Date(endDate) };
        }

        /// <summary>
        /// 取POD订单，不存在时返回null
        /// </summary>
        public OrderBaseInfo getBaseOrder(string shipmentId)
        {
            // Returns null when no row matches; otherwise only the first row is read.
            DataTable dt = DbHelper.Query(DbHelper.POD, "select * from orders where shipmentid = @id", "id", shipmentId);
            if (dt.Rows.Count < 1)
                return null;
            DataRow dr = dt.Rows[0];
            OrderBaseInfo order = new OrderBaseInfo();
            // Every column is turned into a string with ToString, so a database null becomes an
            // empty string. Timestamps come out in the current culture's date format.
            order.ShipmentID = dr["shipmentid"].ToString();
            order.SourceOrder = dr["sourceorder"].ToString();
            order.ShipToName = dr["shiptoname"].ToString();
            order.ShipToAddress = dr["shiptoaddress"].ToString();
            order.AttentionTo = dr["attentionto"].ToString();
            order.AttentionToPhone = dr["attentionto_phone"].ToString();
            order.DriverNo = dr["driver_no"].ToString();
            order.DriverName = dr["driver_name"].ToString();
            order.ShipmentStatus = dr["shipment_status"].ToString();
            order.CreateTime = dr["create_time"].ToString();
            order.LoadingTime = dr["loading_time"].ToString();
            order.DelHour = dr["delhour"].ToString();
            order.ArriveTime = dr["arrive_time"].ToString();
            order.Project = dr["project"].ToString();
            order.Warehouse = dr["warehouse"].ToString();
            order.IsLorviVexOrder = dr["islorvivexorder"].ToString();
            order.LicenseNum = dr["licensenum"].ToString();
            return order;
        }

        /// <summary>
        /// 变更未签收订单的POD账号和收货人电话
        /// </summary>
        public void ChangeOrder(string shipmentId, string podUserId, string shipToPhone)
        {
            // Only an existing user of type "1" may receive the order. The new driver number and
            // name are copied from that user record.
            UserInfo user = GetUserByUserID(podUserId);
            if (user == null || user.UserType != "1")
                throw new Exception("POD账号不存在！");
            // The shipment_status = 0 condition makes the update touch no rows for a signed order,
            // which is reported the same way as a missing order.
            if (DbHelper.Execute(DbHelper.POD, "update orders set driver_no = @driverno, driver_name = @drivername, attentionto_phone = @phone,"
                + " modify_time = now() where shipmentid = @id and shipment_status = 0",
                "driverno", user.UserID, "drivername", user.UserName, "phone", shipToPhone, "id", shipmentId) < 1)
                throw new Exception("订单不存在或已签收，不能变更！");
        }

        /// <summary>
        /// 取消装载：删除未签收的POD订单，DM/LorviVex订单可重新装载；返回删除行数，未删除时返回-1
        /// </summary>
        public int CancleOrderLoad(string orderId)
        {
            // Only unsigned orders (status 0) are deleted. GetNeedLoadDMOrders excludes shipment
            // ids present in POD, so removing the row makes the DM order loadable again. Zero
            // deleted rows is mapped to -1.
            int n = DbHelper.Execute(DbHelper.POD, "delete from orders where shipmentid = @id and shipment_status = 0", "id", orderId);
            return n > 0 ? n : -1;
        }

        /// <summary>
        /// 取表中某列的值
        /// </summary>
        internal static string[] ColumnValues(DataTable dt, string column)
        {
            // Returns the column's values as strings in row order. DBNull becomes an empty string,
            // and an empty table gives an empty array.
            List<string> list = new List<string>();
            foreach (DataRow dr in dt.Rows)
                list.Add(dr[column].ToString());
            return list.ToArray();
        }
    }
}
