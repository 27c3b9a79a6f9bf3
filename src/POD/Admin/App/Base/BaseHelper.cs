/*
 * Reshapes DataTables from the data layer into new tables of string columns for display. Each
 * converter returns null rather than an empty table for null or rowless input and copies fields
 * row by row. Each also adds derived values: a distance between order and recorded coordinates for
 * shipment records, status, type and warehouse text for users, and a relative voice file path for
 * call records. ConvertToUsers also calls BaseApp once per user to gather warehouse names.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using Anole.Common;
using POD.BLL;
using System.Text;

namespace POD.Admin.App.Base
{
    public class BaseHelper
    {
        /// <summary>
        /// 转换送货记录
        /// </summary>
        /// <param name="dtrecords"></param>
        /// <returns></returns>
        public static DataTable ConvertToPostRecord(DataTable dtrecords)
        {
            // Callers get null, not an empty table, for null or rowless input, so they must check
            // for null before binding.
            if (dtrecords == null || dtrecords.Rows.Count < 1)
                return null;

            // Columns are added without a type, so they are string columns and every value stored
            // in them is kept as text.
            DataTable dt = new DataTable();
            dt.Columns.Add("ShipmentID");
            dt.Columns.Add("SourceOrder");
            dt.Columns.Add("WarehouseName");
            dt.Columns.Add("ProjectName");
            dt.Columns.Add("Loading_No");
            dt.Columns.Add("PODUser");
            dt.Columns.Add("Driver_No");
            dt.Columns.Add("Driver_Name");
            dt.Columns.Add("Shipment_Status");
            dt.Columns.Add("Distance");
            dt.Columns.Add("ShipToName");
            dt.Columns.Add("ShipToAddress");
            dt.Columns.Add("AttentionTo");
            dt.Columns.Add("licensenum");
            dt.Columns.Add("AttentionTo_Phone");
            dt.Columns.Add("Record_by");
            dt.Columns.Add("Record_Time");
            dt.Columns.Add("EditTime");
            dt.Columns.Add("POD_File");
            dt.Columns.Add("SignLongitude");
            dt.Columns.Add("SignLatitude");
            dt.Columns.Add("Sign_Time");
            dt.Columns.Add("Sign_By");
            dt.Columns.Add("Sign_File");
            dt.Columns.Add("SignFile_Time");
            dt.Columns.Add("Create_Time");
            dt.Columns.Add("UpdateToDM");
            dt.Columns.Add("UpdateDMTime");
            dt.Columns.Add("Loading_Time");
            dt.Columns.Add("Delhour");
            dt.Columns.Add("Arrive_Time");
            
            // New rows are added in the same order as the source rows.
            foreach (DataRow dr in dtrecords.Rows)
            {
                DataRow newdr = dt.NewRow();
                newdr["ShipmentID"] = dr["ShipmentID"].ToString();
                newdr["SourceOrder"] = dr["SourceOrder"].ToString();
                newdr["WarehouseName"] = dr["WarehouseName"].ToString();
                newdr["ProjectName"] = dr["ProjectName"].ToString();
                newdr["Loading_No"] = dr["Loading_No"].ToString();
                newdr["PODUser"] = dr["PODUser"].ToString();
                newdr["Driver_No"] = dr["Driver_No"].ToString();
                newdr["Driver_Name"] = dr["Driver_Name"].ToString();
                newdr["Shipment_Status"] = dr["Shipment_Status"].ToString();
                // Distance stays "-" unless all four coordinates are above zero, so a zero or
                // negative value counts as no position. Each coordinate column must hold a number,
                // because double.Parse on an empty or DBNull value (whose text is empty) throws
                // FormatException and ends the whole conversion.
                newdr["Distance"] = "-";
                if (double.Parse(dr["OrderLatitude"].ToString()) > 0 && double.Parse(dr["OrderLongitude"].ToString()) > 0
                    && double.Parse(dr["Latitude"].ToString()) > 0 && double.Parse(dr["Longitude"].ToString()) > 0)
                    newdr["Distance"] = Utils.GetDistance(double.Parse(dr["OrderLatitude"].ToString()), double.Parse(dr["OrderLongitude"].ToString())
                    , double.Parse(dr["Latitude"].ToString()), double.Parse(dr["Longitude"].ToString()));
                newdr["ShipToName"] = dr["ShipToName"].ToString();
                newdr["ShipToAddress"] = dr["ShipToAddress"].ToString();
                newdr["AttentionTo"] = dr["AttentionTo"].ToString();
                newdr["licensenum"] = dr["licensenum"].ToString();
                newdr["AttentionTo_Phone"] = dr["AttentionTo_Phone"].ToString();
                newdr["Record_by"] = dr["Record_by"].ToString();
                newdr["Record_Time"] = dr["Record_Time"].ToString();
                newdr["EditTime"] = dr["EditTime"].ToString();
                // Each backslash is doubled, so C:\pic\a.jpg becomes C:\\pic\\a.jpg and reads back
                // with single backslashes once placed in a string that treats backslash as an
                // escape; Sign_File gets the same treatment.
                newdr["POD_File"] = dr["POD_File"].ToString().Replace("\\", "\\\\");
                newdr["SignLongitude"] = dr["SignLongitude"].ToString();
                newdr["SignLatitude"] = dr["SignLatitude"].ToString();
                newdr["Sign_Time"] = dr["Sign_Time"].ToString();
                newdr["Sign_By"] = dr["Sign_By"].ToString();
                newdr["Sign_File"] = dr["Sign_File"].ToString().Replace("\\", "\\\\");
                newdr["SignFile_Time"] = dr["SignFile_Time"].ToString();
                newdr["Create_Time"] = dr["Create_Time"].ToString();
                newdr["UpdateToDM"] = dr["UpdateToDM"].ToString();
                newdr["UpdateDMTime"] = dr["UpdateDMTime"].ToString();
                newdr["Loading_Time"] = dr["Loading_Time"].ToString();
                newdr["Delhour"] = dr["Delhour"].ToString();
                newdr["Arrive_Time"] = dr["Arrive_Time"].ToString();

                dt.Rows.Add(newdr);
            }

            return dt;
        }

        /// <summary>
        /// 转换用户列表
        /// </summary>
        /// <param name="dtusers"></param>
        /// <returns></returns>
        public static DataTable ConvertToUsers(DataTable dtusers)
        {
            if (dtusers == null || dtusers.Rows.Count < 1)
                return null;

            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("UserID");
            dt.Columns.Add("PWD");
            dt.Columns.Add("UserName");
            dt.Columns.Add("UserStatus");
            dt.Columns.Add("UserStatusDesc");
            dt.Columns.Add("UserType");
            dt.Columns.Add("UserTypeDesc");
            dt.Columns.Add("UserRole");
            dt.Columns.Add("Remark");
            dt.Columns.Add("CreateUser");
            dt.Columns.Add("CreateTime");
            dt.Columns.Add("Warehouse");

            // One BaseApp instance serves every row, but GetUserWarehouses is still called once
            // per user row.
            BaseApp bll = new BaseApp();

            foreach (DataRow dr in dtusers.Rows)
            {
                DataRow newdr = dt.NewRow();
                newdr["ID"] = dr["ID"].ToString();
                newdr["UserID"] = dr["UserID"].ToString();
                newdr["PWD"] = dr["PWD"].ToString();
                newdr["UserName"] = dr["UserName"].ToString();
                newdr["UserStatus"] = dr["UserStatus"].ToString();
                // UserStatus "1" reads as activated and any other value as disabled, matching the
                // Status check at sign-in; likewise UserType "1" is a POD user and any other value
                // an internal user.
                newdr["UserStatusDesc"] = dr["UserStatus"].ToString() == "1" ? "已激活" : "已禁用";
                newdr["UserType"] = dr["UserType"].ToString();
                newdr["UserTypeDesc"] = dr["UserType"].ToString() == "1" ? "POD用户" : "内部用户";
                newdr["UserRole"] = dr["UserRole"].ToString();
                newdr["Remark"] = dr["Remark"].ToString();
                newdr["CreateUser"] = dr["CreateUser"].ToString();
                newdr["CreateTime"] = dr["CreateTime"].ToString();

                StringBuilder sbwarehouse = new StringBuilder();
                // ID must parse as an int, otherwise int.Parse throws and the conversion stops.
                DataTable dtwarehouses = bll.GetUserWarehouses(int.Parse(dr["ID"].ToString()));
                if (dtwarehouses != null && dtwarehouses.Rows.Count > 0)
                {
                    foreach (DataRow drw in dtwarehouses.Rows)
                    {
                        sbwarehouse.Append(drw["warehousename"].ToString() + ",");
                    }
                }
                // Names are joined with a trailing comma that is cut off here: warehouses A and B
                // build "A,B," and store "A,B". When nothing was appended, Warehouse is left
                // unset.
                if (!Utils.IsEmptyString(sbwarehouse.ToString()))
                    newdr["Warehouse"] = sbwarehouse.ToString().Substring(0, sbwarehouse.ToString().Length - 1);

                dt.Rows.Add(newdr);
            }

            return dt;
        }

        /// <summary>
        /// 转换电话记录
        /// </summary>
        /// <param name="dtrecords"></param>
        /// <returns></returns>
        public static DataTable ConvertToCallRecord(DataTable dtrecords)
        {
            if (dtrecords == null || dtrecords.Rows.Count < 1)
                return null;

            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("ShipmentID");
            dt.Columns.Add("CallNumber");
            dt.Columns.Add("CallTime");
            dt.Columns.Add("SaveFileName");

            foreach (DataRow dr in dtrecords.Rows)
            {
                DataRow newdr = dt.NewRow();
                // The ID is parsed only to require a numeric value; the string column stores it
                // back as text, so 42 becomes "42".
                newdr["ID"] = int.Parse(dr["ID"].ToString());
                newdr["ShipmentID"] = dr["ShipmentID"].ToString();
                newdr["CallNumber"] = dr["CallNumber"].ToString();
                newdr["CallTime"] = dr["CallTime"].ToString();
                // The prefix is resolved relative to the page that renders the link: from a page
                // under App/Base it points to Resources/Voices under the application root.
                newdr["SaveFileName"] = "../../Resources/Voices/" + dr["SaveFileName"].ToString();

                dt.Rows.Add(newdr);
            }

            return dt;
        }
    }
}
