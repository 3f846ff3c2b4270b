using System.Configuration;

namespace BRATALOR.SystemBase
{
    /// <summary>
    /// Application-wide settings of the web application.
    /// </summary>
    public class XFWebApplication
    {
        private static readonly XFWebApplication instance = new XFWebApplication();

        private XFWebApplication()
        {
        }

        public static XFWebApplication Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The "xfcms" connection string of Web.config.
        /// </summary>
        public string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["xfcms"].ConnectionString; }
        }
    }
}
