/*
 * Provides static helpers for string checks and for the great-circle distance between two
 * latitude/longitude points. The distance uses the haversine formula on a sphere of radius 6371 km
 * and is rounded to three decimals, which is whole metres.
 */
using System;
using System.Text.RegularExpressions;

namespace Anole.Common
{
    /// <summary>
    /// 通用工具方法
    /// </summary>
    public static class Utils
    {
        private const double EarthRadiusKm = 6371.0;

        public static bool IsEmptyString(string s)
        {
            return string.IsNullOrEmpty(s);
        }

        public static bool IsNumericString(string s)
        {
            // Only plain digits pass, so a sign, a decimal point or a space makes the result
            // false. Null and empty are rejected before the regex runs.
            return !IsEmptyString(s) && Regex.IsMatch(s, "^[0-9]+$");
        }

        public static bool IsDouble(string s)
        {
            double d;
            return double.TryParse(s, out d);
        }

        /// <summary>
        /// 两个经纬度点之间的球面距离（公里）
        /// </summary>
        public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
        {
            double radLat1 = lat1 * Math.PI / 180, radLat2 = lat2 * Math.PI / 180;
            double a = radLat1 - radLat2;
            double b = (lng1 - lng2) * Math.PI / 180;
            double s = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2)
                + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));
            return Math.Round(s * EarthRadiusKm, 3);
        }
    }
}
