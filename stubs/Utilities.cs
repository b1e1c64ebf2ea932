// Stand-in for the map application's SDK: its string, resource and error log helpers.
using System;
using System.IO;
using System.Web;

namespace Talbenor.Web.UI.Common.Util
{
    /// <summary>
    /// Stand-in: helpers shared by the host's controls.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Reads key from the site's global resource set resourceBase, else gives defaultValue.
        /// </summary>
        public static string GetResourceString(string resourceBase, string key, string defaultValue)
        {
            // Global resources are compiled by a hosted site; outside one there are none to read.
            if (HttpRuntime.AppDomainAppId == null)
                return defaultValue;
            return HttpContext.GetGlobalResourceObject(resourceBase, key) as string ?? defaultValue;
        }

        /// <summary>
        /// Quotes an already escaped text as a JavaScript string.
        /// </summary>
        public static string GetJsonString(string value)
        {
            return "\"" + value + "\"";
        }

        /// <summary>
        /// Escapes what would end or break a quoted JavaScript string.
        /// </summary>
        public static string EscapeInvalidJavascriptChars(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value);
        }

        /// <summary>
        /// The folder named by the ErrorLogFolder setting, under the application's folder.
        /// </summary>
        public static string GetErrorLogFolder()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Configuration.ConfigurationManager.AppSettings["ErrorLogFolder"]);
        }
    }
}

namespace Talbenor.Util
{
    /// <summary>
    /// Stand-in: appends errors to the log file of a folder.
    /// </summary>
    public static class ErrorReporter
    {
        private static readonly object m_lock = new object();

        public static void WriteError(string context, Exception exception, string folder)
        {
            lock (m_lock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "error.log"),
                    string.Format("{0:u} {1}: {2}{3}", DateTime.Now, context, exception, Environment.NewLine));
            }
        }
    }
}
