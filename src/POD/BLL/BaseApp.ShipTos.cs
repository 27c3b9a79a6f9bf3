/*
 * Maintains the ship-to table keyed by customer and company, plus a staging path for bulk import
 * from Excel. ImportShiptoInfo replaces a user's staged rows for one file name and marks each row
 * valid or not. GetImportShipToInfo shows those rows, and UpdateShipToInfo upserts the valid ones
 * into shiptos. The three calls share the user id and the bare file name as their key.
 * GetPosttonPoints asks a configured map service for an address's coordinates.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using ExcelDataReader;
using POD.Model;

namespace POD.BLL
{
    /// <summary>
    /// 送货地址
    /// </summary>
    public partial class BaseApp
    {
        /// <summary>
        /// The inserts in AddShipTo and ImportShiptoInfo list their values in this column order.
        /// </summary>
        private const string ShipToColumns = "customer, company, name, address, attentionto, attentionto_id, attentionto_phone, longitude, latitude";

        /// <summary>
        /// 送货地址分页列表
        /// </summary>
        public DataTable GetShipTos(int pagesize, int pageindex, out int pagecount, out int counts)
        {
            // Pages are sorted by customer, then company.
            return DbHelper.QueryPage(DbHelper.POD, "select " + ShipToColumns + " from shiptos", "customer, company",
                pagesize, pageindex, out pagecount, out counts);
        }

        /// <summary>
        /// 按客户和公司取送货地址，不存在时返回null
        /// </summary>
        public ShipToInfo GetShipTo(string customer, string company)
        {
            DataTable dt = DbHelper.Query(DbHelper.POD, "select " + ShipToColumns + " from shiptos where customer = @customer and company = @company",
                "customer", customer, "company", company);
            if (dt.Rows.Count < 1)
                return null;
            DataRow dr = dt.Rows[0];
            ShipToInfo st = new ShipToInfo();
            st.Customer = dr["customer"].ToString();
            st.Company = dr["company"].ToString();
            st.Name = dr["name"].ToString();
            st.Address = dr["address"].ToString();
            st.AttentionTo = dr["attentionto"].ToString();
            st.AttentionTo_ID = dr["attentionto_id"].ToString();
            st.AttentionTo_Phone = dr["attentionto_phone"].ToString();
            st.Longitude = Convert.ToDouble(dr["longitude"]);
            st.Latitude = Convert.ToDouble(dr["latitude"]);
            return st;
        }

        public void UpdateShipTo(ShipToInfo shipTo)
        {
            // Matches by customer and company; when no row has that pair, nothing changes and no
            // error is raised.
            DbHelper.Execute(DbHelper.POD, "update shiptos set name = @name, address = @address, attentionto = @attentionto, attentionto_id = @attentionto_id, "
                + "attentionto_phone = @attentionto_phone, longitude = @longitude, latitude = @latitude where customer = @customer and company = @company",
                ShipToArgs(shipTo));
        }

        /// <summary>
        /// 新增送货地址：客户和公司已存在时抛出异常
        /// </summary>
        public void AddShipTo(ShipToInfo shipTo)
        {
            // A duplicate key is caught by reading first; the insert then takes its values from
            // ShipToArgs.
            if (GetShipTo(shipTo.Customer, shipTo.Company) != null)
                throw new Exception("该客户和公司的送货地址已存在！");
            DbHelper.Execute(DbHelper.POD, "insert into shiptos (" + ShipToColumns + ") values (@customer, @company, @name, @address, @attentionto, "
                + "@attentionto_id, @attentionto_phone, @longitude, @latitude)", ShipToArgs(shipTo));
        }

        /// <summary>
        /// Shared by the update and the insert. Customer and company pass as given, the other text
        /// fields fall back to empty strings, and coordinates pass as doubles.
        /// </summary>
        private static object[] ShipToArgs(ShipToInfo st)
        {
            return new object[] { "customer", st.Customer, "company", st.Company, "name", st.Name ?? "", "address", st.Address ?? "",
                "attentionto", st.AttentionTo ?? "", "attentionto_id", st.AttentionTo_ID ?? "", "attentionto_phone", st.AttentionTo_Phone ?? "",
                "longitude", st.Longitude, "latitude", st.Latitude };
        }

        /// <summary>
        /// 由地图服务（Web.config中MapServiceUrl）取地址的坐标：{纬度, 经度}；无法定位时抛出异常
        /// </summary>
        public string[] GetPosttonPoints(string address)
        {
            // The address is URL-encoded and appended as the only query parameter, so
            // MapServiceUrl must hold the base address without a query string.
            string url = ConfigurationManager.AppSettings["MapServiceUrl"] + "?address=" + HttpUtility.UrlEncode(address);
            string json;
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                json = client.DownloadString(url);
            }
            // The reply must be a JSON object whose status is exactly "OK"; otherwise the
            // service's message is thrown. A missing key throws KeyNotFoundException. Coordinates
            // are formatted with the invariant culture, so the decimal separator is a point, and
            // latitude comes first.
            Dictionary<string, object> result = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json);
            if (!"OK".Equals(result["status"]))
                throw new Exception(Convert.ToString(result["message"]));
            return new string[] { Convert.ToString(result["latitude"], CultureInfo.InvariantCulture),
                Convert.ToString(result["longitude"], CultureInfo.InvariantCulture) };
        }

        /// <summary>
        /// 读取上传的Excel（首行为标题；列依次为客户、公司、名称、地址、联系人、身份证、电话、经度、纬度）
        /// 到该用户该文件的暂存行，并标记是否有效
        /// </summary>
        public void ImportShiptoInfo(int userId, string fullPath)
        {
            string fileName = Path.GetFileName(fullPath);
            // Earlier staged rows for the same user and file name are deleted first, so importing
            // the same file again replaces rows rather than adding them.
            DbHelper.Execute(DbHelper.POD, "delete from shipto_imports where userid = @userid and filename = @filename", "userid", userId, "filename", fileName);
            using (FileStream stream = File.OpenRead(fullPath))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                // The first row read is treated as the header and skipped.
                bool header = true;
                while (reader.Read())
                {
                    if (header) { header = false; continue; }
                    // Each row becomes exactly nine trimmed strings. Cells beyond FieldCount and
                    // null cells become empty strings, so short rows are padded rather than
                    // rejected.
                    string[] v = new string[9];
                    for (int i = 0; i < v.Length; i++)
                        v[i] = i < reader.FieldCount ? Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture).Trim() : "";
                    // Rows whose nine cells are all empty are skipped.
                    if (string.Join("", v) == "")
                        continue;
                    // Invalid rows are still stored, with isvalid 0, so they can be shown.
                    // Coordinates are stored as the text read and only become numbers in
                    // UpdateShipToInfo. Each row is a separate insert.
                    DbHelper.Execute(DbHelper.POD, "insert into shipto_imports (userid, filename, " + ShipToColumns + ", isvalid) values (@userid, @filename, "
                        + "@customer, @company, @name, @address, @attentionto, @attentionto_id, @attentionto_phone, @longitude, @latitude, @isvalid)",
                        "userid", userId, "filename", fileName, "customer", v[0], "company", v[1], "name", v[2], "address", v[3], "attentionto", v[4],
                        "attentionto_id", v[5], "attentionto_phone", v[6], "longitude", v[7], "latitude", v[8], "isvalid", IsValidShipTo(v) ? 1 : 0);
                }
            }
        }

        /// <summary>
        /// 有效行：客户、公司、名称、地址都有值，经纬度为空或为数字
        /// </summary>
        private static bool IsValidShipTo(string[] v)
        {
            // Example: longitude "121.47" with latitude "" is valid, while "abc" in either
            // coordinate makes the row invalid. Parsing uses the invariant culture, so "121,47"
            // fails.
            double d;
            return v[0] != "" && v[1] != "" && v[2] != "" && v[3] != ""
                && (v[7] == "" || double.TryParse(v[7], NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                && (v[8] == "" || double.TryParse(v[8], NumberStyles.Float, CultureInfo.InvariantCulture, out d));
        }

        /// <summary>
        /// 暂存的导入行；type 为 ALL 时全部，否则按isvalid（"1"/"0"）
        /// </summary>
        public DataTable GetImportShipToInfo(int userId, string fileName, string type)
        {
            // Any type other than "ALL" is compared with isvalid as text, so "1" gives valid rows
            // and "0" invalid ones. Rows come back in id order.
            return DbHelper.Query(DbHelper.POD, "select customer, company, isvalid, name, address, attentionto, attentionto_id, attentionto_phone, longitude, latitude "
                + "from shipto_imports where userid = @userid and filename = @filename and (@type = 'ALL' or isvalid::text = @type) order by id",
                "userid", userId, "filename", fileName, "type", type);
        }

        /// <summary>
        /// 把有效的暂存行写入送货地址：新的插入，已有的（客户、公司相同）更新；同一键取文件中最后一行
        /// </summary>
        public void UpdateShipToInfo(int userId, string fileName)
        {
            // distinct on (customer, company) with id desc keeps one staged row per key, the one
            // with the highest id. For example, rows 5 and 9 for the same pair leave row 9. on
            // conflict updates an existing address in place, and nullif with coalesce turns an
            // empty coordinate into 0.
            DbHelper.Execute(DbHelper.POD, "insert into shiptos (" + ShipToColumns + ") "
                + "select distinct on (customer, company) customer, company, name, address, attentionto, attentionto_id, attentionto_phone, "
                + "coalesce(nullif(longitude, '')::float8, 0), coalesce(nullif(latitude, '')::float8, 0) from shipto_imports "
                + "where userid = @userid and filename = @filename and isvalid = 1 order by customer, company, id desc "
                + "on conflict (customer, company) do update set name = excluded.name, address = excluded.address, attentionto = excluded.attentionto, "
                + "attentionto_id = excluded.attentionto_id, attentionto_phone = excluded.attentionto_phone, "
                + "longitude = excluded.longitude, latitude = excluded.latitude",
                "userid", userId, "filename", fileName);
        }
    }
}
