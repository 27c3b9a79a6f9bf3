/*
 * Queries and edits vehicles, rows of the vtdr table and ship loads in the POD database through
 * DbHelper, and each call opens its own connection. Vehicle lists are limited to the warehouses
 * that user_warehouses links to the administrator. Optional filters arrive as values such as 0 or
 * empty text, and the SQL itself reads these as "no filter", so every filter stays a parameter.
 * Date ranges come in as text and become null through DbHelper.Date when empty. The end day is
 * included by comparing against the midnight that follows it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// 车辆、行车记录与装载单
    /// </summary>
    public partial class BaseApp
    {
        /// <summary>
        /// 分页查询管理员所属仓库的车辆（车辆ID为0、仓库为空时不限，车牌号模糊匹配）
        /// </summary>
        public DataTable GetVehicles(int adminId, int vehicleId, string warehouse, string licenseNum, int pagesize, int pageindex, out int pagecount, out int counts)
        {
            // A null warehouse or licence becomes empty text. An empty licence makes the pattern
            // '%%', which matches any non-null licence number, and an empty warehouse turns its
            // condition off. Sorting by licence number and then id gives a fixed order, so pages
            // don't overlap. For example, pagesize 20 and pageindex 3 give offset (3-1)*20 = 40
            // and return rows 41 to 60.
            return DbHelper.QueryPage(DbHelper.POD, "select v.id, v.licensenum, v.warehouseid, w.warehouse, w.warehousename from vehicles v"
                + " join warehouses w on w.id = v.warehouseid where v.warehouseid in (select warehouseid from user_warehouses where userid = @adminid)"
                + " and (@vid = 0 or v.id = @vid) and (@warehouse = '' or w.warehouse = @warehouse) and v.licensenum like '%' || @license || '%'",
                "v.licensenum, v.id", pagesize, pageindex, out pagecount, out counts,
                "adminid", adminId, "vid", vehicleId, "warehouse", warehouse ?? "", "license", licenseNum ?? "");
        }

        public void AddVehicle(string licenseNum, int warehouseId)
        {
            DbHelper.Execute(DbHelper.POD, "insert into vehicles (licensenum, warehouseid) values (@license, @warehouseid)",
                "license", licenseNum, "warehouseid", warehouseId);
        }

        /// <summary>
        /// An unknown id updates no row without an error, because the row count from Execute is
        /// dropped here.
        /// </summary>
        public void UpdateVehicle(string licenseNum, int warehouseId, int id)
        {
            DbHelper.Execute(DbHelper.POD, "update vehicles set licensenum = @license, warehouseid = @warehouseid where id = @id",
                "license", licenseNum, "warehouseid", warehouseId, "id", id);
        }

        public void RemoveVehicle(int id)
        {
            DbHelper.Execute(DbHelper.POD, "delete from vehicles where id = @id", "id", id);
        }

        /// <summary>
        /// 管理员所属仓库（给出仓库时只取该仓库）中的车辆
        /// </summary>
        public DataTable GetPodVehicleByAdminID(string warehouse, int adminId)
        {
            // Uses the same administrator warehouse limit as GetVehicles, but it is not paged and
            // has no vehicle-id or licence filter.
            return DbHelper.Query(DbHelper.POD, "select v.id, v.licensenum from vehicles v join warehouses w on w.id = v.warehouseid"
                + " where (@warehouse = '' or w.warehouse = @warehouse)"
                + " and v.warehouseid in (select warehouseid from user_warehouses where userid = @adminid) order by v.licensenum",
                "warehouse", warehouse ?? "", "adminid", adminId);
        }

        /// <summary>
        /// 行车记录：账号、车牌号模糊匹配，记录日期含起止两天，日期为空时不限
        /// </summary>
        public DataTable GetVTDR(string userId, string licenseNumber, string beginDate, string endDate)
        {
            // The begin bound is inclusive from its time of day. The end bound adds one day, so an
            // end date of day D keeps records before the midnight that starts D+1. The
            // '::timestamp is null' casts let a null parameter switch its bound off, and ordering
            // by id breaks ties between equal record times.
            return DbHelper.Query(DbHelper.POD, "select userid, licensenumber, mileagestart, mileageend, gasdate, gascost, gaslevel, roadcost, stopcost,"
                + " maintaincost, repaircost, othercost, recordtime, warehouse from vtdr where userid like '%' || @userid || '%'"
                + " and licensenumber like '%' || @license || '%' and (@begin::timestamp is null or recordtime >= @begin)"
                + " and (@end::timestamp is null or recordtime < @end::timestamp + interval '1 day') order by recordtime, id",
                "userid", userId ?? "", "license", licenseNumber ?? "", "begin", DbHelper.Date(beginDate), "end", DbHelper.Date(endDate));
        }

        /// <summary>
        /// 分页查询装载单：单号、司机模糊匹配，状态为空时不限，装载日期含起止两天
        /// </summary>
        public DataTable GetShipLoads(string loadNo, string driverNo, string status, string beginDate, string endDate, int pagesize, int pageindex, out int pagecount, out int counts)
        {
            // Status is compared as text, so a non-text status column can still be matched against
            // the string filter. The newest loads come first, and id orders loads with the same
            // load time. The end date is inclusive in the same way as in GetVTDR.
            return DbHelper.QueryPage(DbHelper.POD, "select id, loadno, driverno, drivername, licensenum, warehouse, loadtime, status from shiploads"
                + " where loadno like '%' || @loadno || '%' and driverno like '%' || @driverno || '%' and (@status = '' or status::text = @status)"
                + " and (@begin::timestamp is null or loadtime >= @begin) and (@end::timestamp is null or loadtime < @end::timestamp + interval '1 day')",
                "loadtime desc, id", pagesize, pageindex, out pagecount, out counts,
                "loadno", loadNo ?? "", "driverno", driverNo ?? "", "status", status ?? "", "begin", DbHelper.Date(beginDate), "end", DbHelper.Date(endDate));
        }
    }
}
