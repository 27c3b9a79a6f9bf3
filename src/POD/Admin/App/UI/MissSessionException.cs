/*
 * Pages catch this exception in Page_Load to redirect to MissSessionWarn.aspx. Its constructors
 * pass the message and inner exception on to Exception.
 */
using System;

namespace POD.Admin.App.UI
{
    /// <summary>
    /// 丢失Session的异常
    /// </summary>
    public class MissSessionException : Exception
    {
        public MissSessionException() { }
        public MissSessionException(string message)
            : base(message)
        { }
        public MissSessionException(string message, Exception inner)
            : base(message, inner)
        { }

    }
}
