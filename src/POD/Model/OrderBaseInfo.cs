/*
 * Carries one order's fields as plain strings, times included, so any parsing is left to whoever
 * fills or reads them. LorviVexApp.OrderLoad passes it on to BaseApp.OrderLoad and uses ShipmentID
 * to find the snapshot row to delete.
 */
namespace POD.Model
{
    /// <summary>
    /// 订单基本信息
    /// </summary>
    public class OrderBaseInfo
    {
        public string ShipmentID { get; set; }
        public string SourceOrder { get; set; }
        public string ShipToName { get; set; }
        public string ShipToAddress { get; set; }
        public string AttentionTo { get; set; }
        public string AttentionToPhone { get; set; }
        public string DriverNo { get; set; }
        public string DriverName { get; set; }
        public string ShipmentStatus { get; set; }
        public string CreateTime { get; set; }
        public string LoadingTime { get; set; }
        public string DelHour { get; set; }
        public string ArriveTime { get; set; }
        public string Project { get; set; }
        public string Warehouse { get; set; }
        public string IsLorviVexOrder { get; set; }
        public string LicenseNum { get; set; }
    }
}
