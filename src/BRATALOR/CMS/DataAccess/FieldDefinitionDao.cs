/*
 * Reads and writes field definitions and their lookup rows in MySQL, with a new connection for
 * each query or statement. GetFieldDefinition first reads the matching definitions, then fills
 * each one's FieldLookups with a separate query. All writes go through Execute with parameters,
 * and its returned insert id becomes the result of the Add methods. Lookups form a tree through
 * ParentID: DeleteFieldLookup walks it downward, and GetLookupTree passes the rows to a TreeSet.
 * Every condition argument is an SQL fragment placed right after the table name, so it must be
 * empty or begin with "where".
 */
using System;
using System.Collections;
using System.Collections.Generic;

using MySqlConnector;

using BRATALOR.CMS.Model;
using BRATALOR.Utility.Tree;

namespace BRATALOR.CMS.DataAccess
{
    /// <summary>
    /// Reads and writes CMS_FieldDefinition and CMS_FieldLookup. Conditions ("where ...") are
    /// appended to the query as given.
    /// </summary>
    public class FieldDefinitionDao
    {
        /// <summary>
        /// No connection is kept open between calls. Each method opens and disposes its own.
        /// </summary>
        private string connectionString;

        /// <param name="hibSessions">connection string (XFMainApplication.Instance.HibSessions)</param>
        public FieldDefinitionDao(string hibSessions)
        {
            connectionString = hibSessions;
        }

        /// <summary>
        /// The matching definitions by FieldOrder, each with its FieldLookups by FieldLookupID, so a
        /// parent comes before its children (the definitions import relinks them in that order).
        /// </summary>
        public IList GetFieldDefinition(string condition)
        {
            // An ArrayList of CMS_FieldDefinition. It is empty, never null, when nothing matches.
            ArrayList result = new ArrayList();
            // FieldDefinitionID follows FieldOrder, so definitions with equal FieldOrder come back
            // in a fixed order.
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = new MySqlCommand(
                "select * from CMS_FieldDefinition " + condition + " order by FieldOrder, FieldDefinitionID", connection))
            {
                connection.Open();
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        CMS_FieldDefinition def = new CMS_FieldDefinition();
                        // Convert.ToInt32 throws on a NULL column, so every numeric column must be
                        // filled. Convert.ToString turns a NULL text column into "".
                        def.FieldDefinitionID = Convert.ToInt32(reader["FieldDefinitionID"]);
                        def.ChannelID = Convert.ToInt32(reader["ChannelID"]);
                        def.FieldDisplayName = Convert.ToString(reader["FieldDisplayName"]);
                        def.FieldDbColumnName = Convert.ToString(reader["FieldDbColumnName"]);
                        def.FieldDisplayTypeCode = Convert.ToString(reader["FieldDisplayTypeCode"]);
                        def.SubTypeCode = Convert.ToString(reader["SubTypeCode"]);
                        def.FieldSize = Convert.ToInt32(reader["FieldSize"]);
                        def.FieldHSize = Convert.ToInt32(reader["FieldHSize"]);
                        def.FieldOrder = Convert.ToInt32(reader["FieldOrder"]);
                        def.IsSearchable = Convert.ToString(reader["IsSearchable"]);
                        def.IsSortable = Convert.ToString(reader["IsSortable"]);
                        def.IsShown = Convert.ToString(reader["IsShown"]);
                        def.IsGenerated = Convert.ToString(reader["IsGenerated"]);
                        // Using "as string" keeps NULL as null instead of "", and
                        // DefinitionParameters writes null back as NULL, so a missing RefData
                        // round-trips unchanged.
                        def.RefData = reader["RefData"] as string;
                        result.Add(def);
                    }
                }
            }
            // Lookups are loaded only after the first connection has been disposed, so at most one
            // connection is open at a time. This costs one extra query per definition.
            foreach (CMS_FieldDefinition def in result)
                def.FieldLookups = GetFieldLookup("where FieldDefinitionID=" + def.FieldDefinitionID, "FieldLookupID");
            return result;
        }

        /// <summary>
        /// Inserts the definition (not its lookups) and returns its new FieldDefinitionID.
        /// </summary>
        public int AddFieldDefinition(CMS_FieldDefinition def)
        {
            // LastInsertedId is a long and is narrowed to int here.
            return (int)Execute(
                "insert into CMS_FieldDefinition (ChannelID, FieldDisplayName, FieldDbColumnName, " +
                "FieldDisplayTypeCode, SubTypeCode, FieldSize, FieldHSize, FieldOrder, IsSearchable, " +
                "IsSortable, IsShown, IsGenerated, RefData) values (@ChannelID, @FieldDisplayName, " +
                "@FieldDbColumnName, @FieldDisplayTypeCode, @SubTypeCode, @FieldSize, @FieldHSize, " +
                "@FieldOrder, @IsSearchable, @IsSortable, @IsShown, @IsGenerated, @RefData)",
                DefinitionParameters(def));
        }

        /// <summary>
        /// Writes every column of the definition with its FieldDefinitionID.
        /// </summary>
        public void UpdateFieldDefinition(CMS_FieldDefinition def)
        {
            // Reuses the insert's parameter list and adds the id for the where clause. An id
            // matching no row changes nothing and raises no error.
            List<MySqlParameter> parameters = DefinitionParameters(def);
            parameters.Add(new MySqlParameter("@FieldDefinitionID", def.FieldDefinitionID));
            Execute(
                "update CMS_FieldDefinition set ChannelID=@ChannelID, FieldDisplayName=@FieldDisplayName, " +
                "FieldDbColumnName=@FieldDbColumnName, FieldDisplayTypeCode=@FieldDisplayTypeCode, " +
                "SubTypeCode=@SubTypeCode, FieldSize=@FieldSize, FieldHSize=@FieldHSize, " +
                "FieldOrder=@FieldOrder, IsSearchable=@IsSearchable, IsSortable=@IsSortable, " +
                "IsShown=@IsShown, IsGenerated=@IsGenerated, RefData=@RefData " +
                "where FieldDefinitionID=@FieldDefinitionID",
                parameters);
        }

        /// <summary>
        /// Deletes the matching definitions and their lookups.
        /// </summary>
        public void DeleteFieldDefinition(string condition)
        {
            // Lookups go first, because their subquery selects by the definitions. Once those rows
            // were deleted, it would match nothing and leave the lookups behind.
            Execute("delete from CMS_FieldLookup where FieldDefinitionID in " +
                "(select FieldDefinitionID from CMS_FieldDefinition " + condition + ")", null);
            // An empty condition deletes every definition, and the statement above then deletes
            // every lookup that belongs to one.
            Execute("delete from CMS_FieldDefinition " + condition, null);
        }

        /// <summary>
        /// The matching lookups by LookupOrder.
        /// </summary>
        public IList GetFieldLookup(string condition)
        {
            // FieldLookupID breaks ties between equal LookupOrder values.
            return GetFieldLookup(condition, "LookupOrder, FieldLookupID");
        }

        /// <summary>
        /// orderBy is appended as given. Within this class it is only ever one of two fixed column
        /// lists.
        /// </summary>
        private IList GetFieldLookup(string condition, string orderBy)
        {
            // Empty, never null, when nothing matches.
            ArrayList result = new ArrayList();
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = new MySqlCommand(
                "select * from CMS_FieldLookup " + condition + " order by " + orderBy, connection))
            {
                connection.Open();
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        CMS_FieldLookup lookup = new CMS_FieldLookup();
                        lookup.FieldLookupID = Convert.ToInt32(reader["FieldLookupID"]);
                        lookup.FieldDefinitionID = Convert.ToInt32(reader["FieldDefinitionID"]);
                        lookup.ParentID = Convert.ToInt32(reader["ParentID"]);
                        lookup.LookupText = Convert.ToString(reader["LookupText"]);
                        lookup.LookupValue = Convert.ToString(reader["LookupValue"]);
                        lookup.LookupOrder = Convert.ToInt32(reader["LookupOrder"]);
                        result.Add(lookup);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts the lookup and returns its new FieldLookupID.
        /// </summary>
        public int AddFieldLookup(CMS_FieldLookup lookup)
        {
            // Returns the id the database assigned to the new row.
            return (int)Execute(
                "insert into CMS_FieldLookup (FieldDefinitionID, ParentID, LookupText, LookupValue, LookupOrder) " +
                "values (@FieldDefinitionID, @ParentID, @LookupText, @LookupValue, @LookupOrder)",
                LookupParameters(lookup));
        }

        /// <summary>
        /// Writes every column of the lookup with its FieldLookupID.
        /// </summary>
        public void UpdateFieldLookup(CMS_FieldLookup lookup)
        {
            List<MySqlParameter> parameters = LookupParameters(lookup);
            parameters.Add(new MySqlParameter("@FieldLookupID", lookup.FieldLookupID));
            // A lookup can be moved under another parent, or to another definition, by changing
            // ParentID or FieldDefinitionID here.
            Execute(
                "update CMS_FieldLookup set FieldDefinitionID=@FieldDefinitionID, ParentID=@ParentID, " +
                "LookupText=@LookupText, LookupValue=@LookupValue, LookupOrder=@LookupOrder " +
                "where FieldLookupID=@FieldLookupID",
                parameters);
        }

        /// <summary>
        /// Deletes the lookup and every node under it.
        /// </summary>
        public void DeleteFieldLookup(int id)
        {
            // Children are deleted depth-first before the node itself, so no row is left pointing
            // at a deleted parent. For example, id 3 with children 4 and 5, where 4 has child 6,
            // is deleted in the order 6, 4, 5, 3. The child list is read in full before the loop
            // starts, so the deletes do not disturb it.
            foreach (CMS_FieldLookup child in GetFieldLookup("where ParentID=" + id))
            {
                // A row whose ParentID is its own id would otherwise make this call recurse on
                // itself forever.
                if (child.FieldLookupID != id)
                    DeleteFieldLookup(child.FieldLookupID);
            }
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            parameters.Add(new MySqlParameter("@FieldLookupID", id));
            Execute("delete from CMS_FieldLookup where FieldLookupID=@FieldLookupID", parameters);
        }

        /// <summary>
        /// The matching lookups as a tree (id, parent, LookupValue, LookupText); null when none match.
        /// </summary>
        public TreeSet GetLookupTree(string condition)
        {
            IList lookups = GetFieldLookup(condition);
            // Callers must check for null, as no empty tree is returned.
            if (lookups.Count == 0)
                return null;
            TreeSet treeSet = new TreeSet();
            foreach (CMS_FieldLookup lookup in lookups)
                treeSet.Add(lookup.FieldLookupID, lookup.ParentID, lookup.LookupValue, lookup.LookupText);
            return treeSet;
        }

        /// <summary>
        /// The thirteen names must match the placeholders in both the insert and the update.
        /// FieldDefinitionID is left out so that an insert lets the database assign it.
        /// </summary>
        private static List<MySqlParameter> DefinitionParameters(CMS_FieldDefinition def)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            parameters.Add(new MySqlParameter("@ChannelID", def.ChannelID));
            parameters.Add(new MySqlParameter("@FieldDisplayName", def.FieldDisplayName));
            parameters.Add(new MySqlParameter("@FieldDbColumnName", def.FieldDbColumnName));
            parameters.Add(new MySqlParameter("@FieldDisplayTypeCode", def.FieldDisplayTypeCode));
            parameters.Add(new MySqlParameter("@SubTypeCode", def.SubTypeCode));
            parameters.Add(new MySqlParameter("@FieldSize", def.FieldSize));
            parameters.Add(new MySqlParameter("@FieldHSize", def.FieldHSize));
            parameters.Add(new MySqlParameter("@FieldOrder", def.FieldOrder));
            parameters.Add(new MySqlParameter("@IsSearchable", def.IsSearchable));
            parameters.Add(new MySqlParameter("@IsSortable", def.IsSortable));
            parameters.Add(new MySqlParameter("@IsShown", def.IsShown));
            parameters.Add(new MySqlParameter("@IsGenerated", def.IsGenerated));
            // The cast to object lets ?? choose between the string and DBNull, so a null RefData
            // is stored as NULL.
            parameters.Add(new MySqlParameter("@RefData", (object)def.RefData ?? DBNull.Value));
            return parameters;
        }

        /// <summary>
        /// FieldLookupID is left out for the same reason, and UpdateFieldLookup adds it itself.
        /// </summary>
        private static List<MySqlParameter> LookupParameters(CMS_FieldLookup lookup)
        {
            List<MySqlParameter> parameters = new List<MySqlParameter>();
            parameters.Add(new MySqlParameter("@FieldDefinitionID", lookup.FieldDefinitionID));
            parameters.Add(new MySqlParameter("@ParentID", lookup.ParentID));
            parameters.Add(new MySqlParameter("@LookupText", lookup.LookupText));
            parameters.Add(new MySqlParameter("@LookupValue", lookup.LookupValue));
            parameters.Add(new MySqlParameter("@LookupOrder", lookup.LookupOrder));
            return parameters;
        }

        /// <summary>
        /// Runs a statement and returns the id of the row it inserted, if any.
        /// </summary>
        private long Execute(string sql, List<MySqlParameter> parameters)
        {
            // Each statement runs on its own connection without a transaction and commits
            // separately. A failure partway through DeleteFieldDefinition or DeleteFieldLookup
            // leaves the earlier deletes in place.
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                // Callers that build their SQL from a condition pass null here.
                if (parameters != null)
                    command.Parameters.AddRange(parameters.ToArray());
                connection.Open();
                command.ExecuteNonQuery();
                // This is the id of the row inserted by this command. Update and delete callers
                // discard it.
                return command.LastInsertedId;
            }
        }
    }
}
