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
        public DataTable GetVehicles(int adminId, int vehicleId, string warehouse, string licenseNum, int pagesize, int pageindex, out int pagecount, out int counts)
        {
            throw new NotImplementedException();
        }

        public void AddVehicle(string licenseNum, int warehouseId)
        {
            throw new NotImplementedException();
        }

        public void UpdateVehicle(string licenseNum, int warehouseId, int id)
        {
            throw new NotImplementedException();
        }

        public void RemoveVehicle(int id)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 管理员所属仓库（给出仓库时只取该仓库）中的车辆
        /// </summary>
        public DataTable GetPodVehicleByAdminID(string warehouse, int adminId)
        {
            return DbHelper.Query(DbHelper.POD, "select v.id, v.licensenum from vehicles v join warehouses w on w.id = v.warehouseid"
                + " where (@warehouse = '' or w.warehouse = @warehouse)"
                + " and v.warehouseid in (select warehouseid from user_warehouses where userid = @adminid) order by v.licensenum",
                "warehouse", warehouse ?? "", "adminid", adminId);
        }
        public DataTable GetVTDR(string userId, string licenseNumber, string beginDate, string endDate)
        {
            throw new NotImplementedException();
        }

        public DataTable GetShipLoads(string loadNo, string driverNo, string status, string beginDate, string endDate, int pagesize, int pageindex, out int pagecount, out int counts)
        {
            throw new NotImplementedException();
        }

    }
}
