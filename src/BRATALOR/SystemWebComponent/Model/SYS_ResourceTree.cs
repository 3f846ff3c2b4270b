using System;

namespace BRATALOR.SystemWebComponent.Model
{
    /// <summary>
    /// A row of SYS_ResourceTree: a channel node.
    /// </summary>
    [Serializable]
    public class SYS_ResourceTree
    {
        public int ResourceTreeID { get; set; }

        /// <summary>
        /// 0 for a top node.
        /// </summary>
        public int ParentID { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }
}
