/*
 * Holds a ship-to customer, its address and contact person, and the place's longitude and latitude
 * as doubles.
 */
namespace POD.Model
{
    /// <summary>
    /// 送货地址信息
    /// </summary>
    public class ShipToInfo
    {
        public string Customer { get; set; }
        public string Company { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string AttentionTo { get; set; }
        public string AttentionTo_ID { get; set; }
        public string AttentionTo_Phone { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
    }
}
