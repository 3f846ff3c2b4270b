using System;
using System.Collections.Generic;

using BRATALOR.SystemWebComponent.Model;

namespace BRATALOR.SystemBase
{
    /// <summary>
    /// The signed-in user, kept in Session["SessionState"].
    /// </summary>
    [Serializable]
    public class WebSessionState
    {
        public WebSessionState()
        {
            ExtSessionData = new Dictionary<string, object>();
        }

        public bool IsLogin { get; set; }

        public int UserID { get; set; }

        public string UserName { get; set; }

        public string UserTypeCode { get; set; }

        /// <summary>
        /// Module data by key, e.g. USER_RIGHT, ALLOWED_CHANNEL, CHANNELTREE.
        /// </summary>
        public Dictionary<string, object> ExtSessionData { get; private set; }

        public List<AppModuleMdl> UserModuleList { get; set; }
    }
}
