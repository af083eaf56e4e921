using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using Constants.SharedPath;

namespace FT.GenericBL
{
    public class GenericResponse
    {
        public bool ResponseStatus { get; set; }
        public DataSet ResponseDataset { get; set; }
        public List<string> Messages { get; set; }
    }

    public static class Utility
    {
        private static readonly Regex MobileUserAgent = new Regex("Mobi|Android|iPhone|iPad|iPod|BlackBerry|Windows Phone|Opera Mini|IEMobile", RegexOptions.IgnoreCase);

        /// <summary>Whether the request comes from a phone's or a tablet's browser.</summary>
        public static bool IsMobileDevice()
        {
            string strUserAgent = HttpContext.Current.Request.UserAgent;
            return strUserAgent != null && MobileUserAgent.IsMatch(strUserAgent);
        }

        /// <summary>The link tag of the site's style sheet of that name.</summary>
        public static string IncludeCSS(string strName)
        {
            return "<link href=\"" + VirtualPathUtility.ToAbsolute(SiteFolders.CSS + strName + ".css") + "\" rel=\"stylesheet\" type=\"text/css\" />";
        }

        public static string GetClientIpAddress(Page page)
        {
            return page.Request.UserHostAddress;
        }
    }

    public static class ErrorLog
    {
        private static readonly object LogLock = new object();

        /// <summary>Appends the error to the site's error log, with its stack trace when the status is ON.</summary>
        public static void WriteLog(string strPage, string strMethod, string strStackTraceStatus, Exception theEx)
        {
            string strEntry = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + strPage + " | " + strMethod + " | " + theEx.GetType().FullName + ": " + theEx.Message + Environment.NewLine;
            if (strStackTraceStatus == "ON")
            {
                strEntry += theEx.StackTrace + Environment.NewLine;
            }
            lock (LogLock)
            {
                File.AppendAllText(HostingEnvironment.MapPath("~/App_Data/ErrorLog.txt"), strEntry);
            }
        }
    }

    public static class GenericConfigManager
    {
        public static string EXCEPTION_STACKTRACE_STATUS
        {
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]; }
        }

        /// <summary>The name of the connectionStrings entry of the WEBADMIN database.</summary>
        public static string WEBADMIN_CONN_STRING
        {
            get { return ConfigurationManager.AppSettings["WEBADMIN_CONN_STRING"]; }
        }
    }

    public static class MsgManager
    {
        /// <summary>The text of the message of that code, from the site's messages file (CODE=text a line).</summary>
        public static string GetMsgCodeValue(string strCode)
        {
            return File.ReadAllLines(HostingEnvironment.MapPath("~/App_Data/Messages.txt"))
                .Where(strLine => strLine.StartsWith(strCode + "="))
                .Select(strLine => strLine.Substring(strCode.Length + 1))
                .FirstOrDefault();
        }
    }
}
