using System;
using System.Collections.Generic;
using System.Data;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// 送货地址
    /// </summary>
    public partial class BaseApp
    {
        public DataTable GetShipTos(int pagesize, int pageindex, out int pagecount, out int counts)
        {
            throw new NotImplementedException();
        }

        public ShipToInfo GetShipTo(string customer, string company)
        {
            throw new NotImplementedException();
        }

        public void UpdateShipTo(ShipToInfo shipTo)
        {
            throw new NotImplementedException();
        }

        public string[] GetPosttonPoints(string address)
        {
            throw new NotImplementedException();
        }

        public void ImportShiptoInfo(int userId, string fullPath)
        {
            throw new NotImplementedException();
        }

        public DataTable GetImportShipToInfo(int userId, string fileName, string type)
        {
            throw new NotImplementedException();
        }

        public void UpdateShipToInfo(int userId, string fileName)
        {
            throw new NotImplementedException();
        }

    }
}
