using System;
using System.Collections.Generic;
using System.Data;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// 签收记录与通话记录
    /// </summary>
    public partial class BaseApp
    {
        public DataTable PostRecords(string adminId, string orderNo, string warehouse, string project, string loadNo, string podUser, string status, string updatedToDM, string beginDate, string endDate)
        {
            throw new NotImplementedException();
        }

        public void Reject(string shipmentId)
        {
            throw new NotImplementedException();
        }

        public void UpdateSignTime(string shipmentId, string newSignTime)
        {
            throw new NotImplementedException();
        }

        public string UpdateSignInfoToDM(string orderId)
        {
            throw new NotImplementedException();
        }

        public DataTable getCallRecord(string shipmentId)
        {
            throw new NotImplementedException();
        }

    }
}
