using BRATALOR.SystemBase;

namespace BRATALOR.SystemWebComponent
{
    /// <summary>
    /// What the system DAOs are built with.
    /// </summary>
    public class XFMainApplication
    {
        private static readonly XFMainApplication instance = new XFMainApplication();

        private XFMainApplication()
        {
        }

        public static XFMainApplication Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The connection string of the application database.
        /// </summary>
        public string HibSessions
        {
            get { return XFWebApplication.Instance.ConnectionString; }
        }
    }
}
