/*
 * Loads channel nodes from SYS_ResourceTree and turns the nodes a condition matches, with
 * everything beneath them, into a TreeSet. GetResourceTreeNodes runs one select with the caller's
 * text appended after the table name and maps each row to a SYS_ResourceTree. GetResourceTreeSet
 * calls it twice, once for the matches and once for every row, then AddBranch walks down from each
 * match depth-first. The only state kept is the connection string; each query opens and disposes
 * its own connection.
 */
using System;
using System.Collections;

using MySqlConnector;

using BRATALOR.SystemWebComponent.Model;
using BRATALOR.Utility.Tree;

namespace BRATALOR.SystemWebComponent.DataAccess
{
    /// <summary>
    /// Reads SYS_ResourceTree.
    /// </summary>
    public class ResourceTreeDao
    {
        private string connectionString;

        /// <param name="hibSessions">connection string (XFMainApplication.Instance.HibSessions)</param>
        public ResourceTreeDao(string hibSessions)
        {
            connectionString = hibSessions;
        }

        /// <summary>
        /// SYS_ResourceTree rows matching condition (e.g. " where Code='CMSROOT'"), appended as given.
        /// </summary>
        public IList GetResourceTreeNodes(string condition)
        {
            ArrayList result = new ArrayList();
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = new MySqlCommand(
                "select ResourceTreeID, ParentID, Code, Name from SYS_ResourceTree " + condition, connection))
            {
                connection.Open();
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        SYS_ResourceTree node = new SYS_ResourceTree();
                        node.ResourceTreeID = Convert.ToInt32(reader["ResourceTreeID"]);
                        // Convert.ToInt32 throws on a DBNull ParentID, while Convert.ToString
                        // turns a DBNull Code or Name into "".
                        node.ParentID = Convert.ToInt32(reader["ParentID"]);
                        node.Code = Convert.ToString(reader["Code"]);
                        node.Name = Convert.ToString(reader["Name"]);
                        result.Add(node);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The nodes matching condition and every node under them.
        /// </summary>
        public TreeSet GetResourceTreeSet(string condition)
        {
            IList matches = GetResourceTreeNodes(condition);
            // The condition here is only an order clause, so the whole table is read on every call
            // and children are visited in ResourceTreeID order.
            IList all = GetResourceTreeNodes("order by ResourceTreeID");
            TreeSet treeSet = new TreeSet();
            foreach (SYS_ResourceTree node in matches)
                AddBranch(treeSet, node, all);
            return treeSet;
        }

        private void AddBranch(TreeSet treeSet, SYS_ResourceTree node, IList all)
        {
            // Stops a node being added twice when one match lies under another, and ends the
            // recursion if ParentID values form a cycle.
            if (treeSet.Ids.Contains(node.ResourceTreeID))
                return;
            treeSet.Add(node.ResourceTreeID, node.ParentID, node.Code, node.Name);
            // Each node scans every row for children, so with match 1, rows 2 and 3 under 1 and
            // row 4 under 2, nodes are added as 1, 2, 4, 3.
            foreach (SYS_ResourceTree child in all)
            {
                if (child.ParentID == node.ResourceTreeID)
                    AddBranch(treeSet, child, all);
            }
        }
    }
}
