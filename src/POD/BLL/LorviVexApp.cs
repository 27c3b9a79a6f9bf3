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
        public DataTable GetNeedLoadLorviVexOrders(int adminId, string warehouse, string project, string orderNo, string shipToAddress, string attentionTo, string beginDate, string endDate, string guid, string carrier)
        {
            throw new NotImplementedException();
        }

        public DataTable GetNeedLoadLorviVexOrders(string uuid)
        {
            throw new NotImplementedException();
        }

        public DataTable GetLoadOrderInfo(string uuid, string ids)
        {
            throw new NotImplementedException();
        }

        public void OrderLoad(OrderBaseInfo order, string uuid)
        {
            throw new NotImplementedException();
        }

        public void PostOrderInfo(string sourceOrder)
        {
            throw new NotImplementedException();
        }

    }
}
