/*
 * Wraps Npgsql for the three configured databases. Each call opens a connection from the named
 * connection string, runs one command and then disposes both. Parameters travel as a flat
 * name/value array. QueryPage builds paging on top of Scalar and Query by wrapping the caller's
 * SQL.
 */
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace POD.BLL
{
    /// <summary>
    /// 数据库访问：POD库，以及DM、LorviVex系统的库（Web.config中的连接字符串名）
    /// </summary>
    internal static class DbHelper
    {
        public const string POD = "POD";
        public const string DM = "DM";
        public const string LorviVex = "LorviVex";

        public static NpgsqlConnection Open(string db)
        {
            // Throws NullReferenceException when no connection string has this name.
            NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings[db].ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 参数依次为 名称、值、名称、值……；空值以DBNull传入
        /// </summary>
        public static NpgsqlCommand Command(NpgsqlConnection conn, string sql, object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, conn);
            // Reads pairs only while a value follows the name, so a trailing name without a value
            // is ignored. For example, 5 arguments add 2 parameters. Null values become DBNull, so
            // the SQL sees NULL.
            for (int i = 0; i + 1 < args.Length; i += 2)
                cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
            return cmd;
        }

        public static DataTable Query(string db, string sql, params object[] args)
        {
            using (NpgsqlConnection conn = Open(db))
            using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(Command(conn, sql, args)))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        public static int Execute(string db, string sql, params object[] args)
        {
            using (NpgsqlConnection conn = Open(db))
            using (NpgsqlCommand cmd = Command(conn, sql, args))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(string db, string sql, params object[] args)
        {
            using (NpgsqlConnection conn = Open(db))
            using (NpgsqlCommand cmd = Command(conn, sql, args))
            {
                object o = cmd.ExecuteScalar();
                // DBNull is turned into null, so callers only have to test for one kind of empty
                // value.
                return o == DBNull.Value ? null : o;
            }
        }

        /// <summary>
        /// 分页查询：sql 为不带排序的查询，orderBy 为排序列；pageindex 从1开始
        /// </summary>
        public static DataTable QueryPage(string db, string sql, string orderBy, int pagesize, int pageindex,
            out int pagecount, out int counts, params object[] args)
        {
            // The count runs over the unsorted query as a subquery, with the same parameters.
            counts = Convert.ToInt32(Scalar(db, "select count(*) from (" + sql + ") t", args));
            // This is ceiling division: 45 rows at 20 per page give (45+19)/20 = 3 pages. A page
            // size of zero or less gives 0 pages.
            pagecount = pagesize > 0 ? (counts + pagesize - 1) / pagesize : 0;
            if (pageindex < 1) pageindex = 1;
            // ORDER BY, LIMIT and OFFSET are appended as text. Pageindex 3 at pagesize 20 skips 40
            // rows, and a page past the end returns an empty table.
            return Query(db, sql + " order by " + orderBy + " limit " + pagesize + " offset " + (pageindex - 1) * pagesize, args);
        }

        /// <summary>
        /// 日期文本转为查询参数；空文本表示不限
        /// </summary>
        public static object Date(string s)
        {
            // Null switches the bound off in the SQL. Any other text goes through DateTime.Parse
            // with the current culture and throws if it can't be read.
            if (string.IsNullOrEmpty(s)) return null;
            return DateTime.Parse(s);
        }
    }
}
