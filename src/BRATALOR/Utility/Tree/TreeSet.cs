using System;
using System.Collections.Generic;

namespace BRATALOR.Utility.Tree
{
    /// <summary>
    /// A set of tree nodes (id, parent id, code, name), kept in the order they were added.
    /// The roots are the nodes whose parent is not in the set.
    /// </summary>
    [Serializable]
    public class TreeSet
    {
        private List<int> ids = new List<int>();
        private Dictionary<int, int> parentIds = new Dictionary<int, int>();
        private Dictionary<int, string> codes = new Dictionary<int, string>();
        private Dictionary<int, string> names = new Dictionary<int, string>();

        /// <summary>
        /// Adds a node; adding an id again replaces that node's data.
        /// </summary>
        public void Add(int id, int parentId, string code, string name)
        {
            if (!parentIds.ContainsKey(id))
                ids.Add(id);
            parentIds[id] = parentId;
            codes[id] = code;
            names[id] = name;
        }

        /// <summary>
        /// The ids of all nodes, in the order they were added.
        /// </summary>
        public IList<int> Ids
        {
            get { return ids.AsReadOnly(); }
        }

        /// <summary>
        /// The parent id of a node in the set.
        /// </summary>
        public int GetParentId(int id)
        {
            return parentIds[id];
        }

        /// <summary>
        /// The code of a node in the set.
        /// </summary>
        public string GetCode(int id)
        {
            return codes[id];
        }

        /// <summary>
        /// The name of a node in the set.
        /// </summary>
        public string GetName(int id)
        {
            return names[id];
        }

        /// <summary>
        /// The nodes whose parent is not in the set.
        /// </summary>
        public IList<int> GetRootIds()
        {
            List<int> result = new List<int>();
            foreach (int id in ids)
            {
                if (!parentIds.ContainsKey(parentIds[id]))
                    result.Add(id);
            }
            return result;
        }

        /// <summary>
        /// The nodes directly under the given node.
        /// </summary>
        public IList<int> GetChildIds(int id)
        {
            List<int> result = new List<int>();
            foreach (int childId in ids)
            {
                if (childId != id && parentIds[childId] == id)
                    result.Add(childId);
            }
            return result;
        }

        /// <summary>
        /// True when a node coded childCode is the node coded parentCode or lies under it;
        /// false for another branch or a code not in the set.
        /// </summary>
        public bool IsChildByCode(string parentCode, string childCode)
        {
            foreach (int id in ids)
            {
                if (codes[id] != childCode)
                    continue;
                // Walk up to the root; the step limit stops at a cycle.
                int current = id;
                for (int step = 0; step < ids.Count; step++)
                {
                    if (codes[current] == parentCode)
                        return true;
                    int parentId = parentIds[current];
                    if (!parentIds.ContainsKey(parentId))
                        break;
                    current = parentId;
                }
            }
            return false;
        }
    }
}
