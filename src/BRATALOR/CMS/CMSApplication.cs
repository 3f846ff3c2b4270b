/*
 * Holds one shared instance of the CMS module's application data, created when the class is first
 * used. Its process-node list keeps nothing in memory: each read of AllProcessNodeList opens its
 * own connection with XFWebApplication.Instance.ConnectionString, queries CMS_ProcessNode and
 * builds a new list. Callers therefore always see the table's current rows and may change the list
 * they get without affecting other callers.
 */
using System;
using System.Collections.Generic;

using MySqlConnector;

using BRATALOR.SystemBase;
using BRATALOR.CMS.Model;

namespace BRATALOR.CMS
{
    /// <summary>
    /// Application-wide data of the CMS module.
    /// </summary>
    public class CMSApplication
    {
        /// <summary>
        /// Created once by the static initializer, so every caller of Instance gets this same
        /// object.
        /// </summary>
        private static readonly CMSApplication instance = new CMSApplication();

        /// <summary>
        /// Private, so no other instance can be made.
        /// </summary>
        private CMSApplication()
        {
        }

        public static CMSApplication Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// All CMS_ProcessNode rows by OrderNumber, read on each access.
        /// </summary>
        public List<ProcessNodeModel> AllProcessNodeList
        {
            get
            {
                // An empty table gives an empty list, not null.
                List<ProcessNodeModel> result = new List<ProcessNodeModel>();
                using (MySqlConnection connection = new MySqlConnection(XFWebApplication.Instance.ConnectionString))
                using (MySqlCommand command = new MySqlCommand(
                    "select NodeCode, NodeName, OrderNumber from CMS_ProcessNode order by OrderNumber", connection))
                {
                    connection.Open();
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ProcessNodeModel node = new ProcessNodeModel();
                            // Convert.ToString turns a NULL column into "", while Convert.ToInt32
                            // on a NULL OrderNumber throws.
                            node.NodeCode = Convert.ToString(reader["NodeCode"]);
                            node.NodeName = Convert.ToString(reader["NodeName"]);
                            node.OrderNumber = Convert.ToInt32(reader["OrderNumber"]);
                            result.Add(node);
                        }
                    }
                }
                return result;
            }
        }
    }
}
