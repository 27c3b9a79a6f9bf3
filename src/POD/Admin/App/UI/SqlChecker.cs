/*
 * Scans every query-string and form value of a request against one case-insensitive pattern. On
 * the first match it writes a stop message and ends the response. The request and response are
 * fixed by the constructor, and Check then examines both collections, skipping keys that start
 * with two underscores. IsInjection tests a single string on its own and treats null or empty as
 * clean input.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace POD.Admin.App.UI
{
    /// <summary>
    /// 检查请求的查询字符串和表单值，发现SQL注入时终止请求
    /// </summary>
    public class SqlChecker
    {
        private const string StopMessage = "您提交的参数含有非法字符，请求已被终止！";

        // 注入特征：引号后接语句或注释、语句分隔后接命令、UNION SELECT、注释符、存储过程调用
        private static readonly Regex InjectionPattern = new Regex(
            @"('|%27)\s*(or|and|;|--|/\*|union|select|insert|update|delete|drop|exec)\b"
            + @"|;\s*(select|insert|update|delete|drop|truncate|alter|create|exec|execute|declare|shutdown)\b"
            + @"|\bunion\b\s+(all\s+)?select\b|--|/\*|\*/|\b(xp_|sp_)\w+|\bexec(ute)?\s*\(",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private readonly HttpRequest request;
        private readonly HttpResponse response;

        public SqlChecker(HttpRequest request, HttpResponse response)
        {
            this.request = request;
            this.response = response;
        }

        public void Check()
        {
            if (HasInjection(request.QueryString) || HasInjection(request.Form))
            {
                // The content type names the response's own encoding so the message is shown in
                // the charset it is written in. End stops any further processing of the page.
                response.ContentType = "text/html; charset=" + response.ContentEncoding.WebName;
                response.Write(StopMessage);
                response.End();
            }
        }

        private static bool HasInjection(System.Collections.Specialized.NameValueCollection values)
        {
            foreach (string key in values.AllKeys)
            {
                // 视图状态由框架生成，不检查
                if (key != null && key.StartsWith("__"))
                    continue;
                if (IsInjection(values[key]))
                    return true;
            }
            return false;
        }

        public static bool IsInjection(string value)
        {
            return !string.IsNullOrEmpty(value) && InjectionPattern.IsMatch(value);
        }
    }
}
