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
        public int UpdatePicFile(string filePath, string shipmentId)
        {
            throw new NotImplementedException();
        }

    }
}
