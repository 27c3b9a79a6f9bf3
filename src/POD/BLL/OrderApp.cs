/*
 * Points an order's POD picture at a new file path in the POD database and stamps its modify time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// 订单图片
    /// </summary>
    public partial class OrderApp
    {
        /// <summary>
        /// 更换订单的POD图片，返回更新行数
        /// </summary>
        public int UpdatePicFile(string filePath, string shipmentId)
        {
            // Returns 0 when no order has this shipment id. The database clock, through now(),
            // sets modify_time.
            return DbHelper.Execute(DbHelper.POD, "update orders set pod_file = @f, modify_time = now() where shipmentid = @id",
                "f", filePath, "id", shipmentId);
        }
    }
}
