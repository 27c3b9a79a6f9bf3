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
        public DataTable GetNeedLoadDMOrders(string adminId, string warehouse, string project, string orderNo, string shipToAddress, string attentionTo, string beginDate, string endDate)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLoadOrderInfo(string ids)
        {
            throw new NotImplementedException();
        }

        public void OrderLoad(OrderBaseInfo order)
        {
            throw new NotImplementedException();
        }

        public DataTable GetOrders(int adminId, string orderNo, string warehouse, string project, string podUserId, string status, string beginDate, string endDate, int pagesize, int pageindex, out int pagecount, out int counts)
        {
            throw new NotImplementedException();
        }

        public DataTable GetOrders(int adminId, string orderNo, string warehouse, string project, string podUserId, string status, string beginDate, string endDate)
        {
            throw new NotImplementedException();
        }

        public OrderBaseInfo getBaseOrder(string shipmentId)
        {
            throw new NotImplementedException();
        }

        public void ChangeOrder(string shipmentId, string podUserId, string shipToPhone)
        {
            throw new NotImplementedException();
        }

        public int CancleOrderLoad(string orderId)
        {
            throw new NotImplementedException();
        }

    }
}
