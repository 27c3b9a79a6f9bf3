/*
 * Configures log4net from the XML configuration once at application start-up. At the beginning of
 * every request, SqlChecker runs over the request and response before any page handles it.
 */
using System;
using System.Web;

using POD.Admin.App.UI;

namespace POD.Admin
{
    public class Global : System.Web.HttpApplication
    {
        private void Application_Start(object sender, EventArgs e)
        {
            log4net.Config.XmlConfigurator.Configure();
        }

        private void Application_End(object sender, EventArgs e)
        {

        }

        private void Application_Error(object sender, EventArgs e)
        {

        }

        private void Session_Start(object sender, EventArgs e)
        {

        }

        private void Session_End(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 防止SQL Injection
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            SqlChecker checker = new SqlChecker(Request, Response);
            checker.Check();
        }
    }
}
