using System;
using System.Collections;
using System.Data;
using System.Text;

using MySqlConnector;

namespace BRATALOR.CMS.DataAccess
{
    /// <summary>
    /// Reads and writes the items of CMS_MetaData. Reads select all columns into ds.Tables[0];
    /// column names of writes come from the SortedList keys, their values go as parameters.
    /// </summary>
    public class MetaDataDao
    {
        private string connectionString;

        public MetaDataDao(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <param name="fields">the channel's field definitions; not needed, as every read selects all columns</param>
        public MetaDataDao(string connectionString, IList fields)
            : this(connectionString)
        {
        }

        /// <summary>
        /// The items with these ids; null or no ids give an empty table.
        /// </summary>
        public void GetMetaData(DataSet ds, string[] ids)
        {
            MySqlCommand command = new MySqlCommand();
            if (ids == null || ids.Length == 0)
            {
                command.CommandText = "select * from CMS_MetaData where 1=0";
            }
            else
            {
                StringBuilder names = new StringBuilder();
                for (int i = 0; i < ids.Length; i++)
                {
                    if (i > 0)
                        names.Append(",");
                    names.Append("@p" + i);
                    command.Parameters.AddWithValue("@p" + i, ids[i]);
                }
                command.CommandText = "select * from CMS_MetaData where MetaDataID in (" + names + ")";
            }
            Fill(ds, command);
        }

        /// <summary>
        /// The item with this id.
        /// </summary>
        public void GetMetaData(DataSet ds, string id)
        {
            MySqlCommand command = new MySqlCommand("select * from CMS_MetaData where MetaDataID=@id");
            command.Parameters.AddWithValue("@id", id);
            Fill(ds, command);
        }

        /// <summary>
        /// At most maxCount items matching whereStr, sorted by orderStr (both appended as given).
        /// </summary>
        public void GetMetaData(DataSet ds, string orderStr, string whereStr, int maxCount)
        {
            MySqlCommand command = new MySqlCommand(
                "select * from CMS_MetaData where " + whereStr + " order by " + orderStr + " limit @max");
            command.Parameters.AddWithValue("@max", maxCount);
            Fill(ds, command);
        }

        /// <summary>
        /// Fills dt with the distinct StatusCode values in use (column StatusCode).
        /// </summary>
        public void GetStatusCode(DataTable dt)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(
                "select distinct StatusCode from CMS_MetaData where StatusCode is not null order by StatusCode",
                connection))
            {
                adapter.Fill(dt);
            }
        }

        /// <summary>
        /// Inserts an item from column -> value.
        /// </summary>
        public void AddMetaData(SortedList values)
        {
            MySqlCommand command = new MySqlCommand();
            StringBuilder columns = new StringBuilder();
            StringBuilder names = new StringBuilder();
            int i = 0;
            foreach (DictionaryEntry entry in values)
            {
                if (i > 0)
                {
                    columns.Append(",");
                    names.Append(",");
                }
                columns.Append(QuoteName(entry.Key.ToString()));
                names.Append("@p" + i);
                command.Parameters.AddWithValue("@p" + i, entry.Value ?? DBNull.Value);
                i++;
            }
            command.CommandText = "insert into CMS_MetaData (" + columns + ") values (" + names + ")";
            Execute(command);
        }

        /// <summary>
        /// Sets the given columns of the item with this id.
        /// </summary>
        public void UpdateMetaData(SortedList values, int id)
        {
            MySqlCommand command = new MySqlCommand();
            StringBuilder sets = new StringBuilder();
            int i = 0;
            foreach (DictionaryEntry entry in values)
            {
                if (i > 0)
                    sets.Append(",");
                sets.Append(QuoteName(entry.Key.ToString()) + "=@p" + i);
                command.Parameters.AddWithValue("@p" + i, entry.Value ?? DBNull.Value);
                i++;
            }
            command.Parameters.AddWithValue("@id", id);
            command.CommandText = "update CMS_MetaData set " + sets + " where MetaDataID=@id";
            Execute(command);
        }

        /// <summary>
        /// Deletes the item with this id.
        /// </summary>
        public void DeleteMetaData(int id)
        {
            MySqlCommand command = new MySqlCommand("delete from CMS_MetaData where MetaDataID=@id");
            command.Parameters.AddWithValue("@id", id);
            Execute(command);
        }

        private static string QuoteName(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        private void Fill(DataSet ds, MySqlCommand command)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (command)
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
            {
                command.Connection = connection;
                adapter.Fill(ds);
            }
        }

        private void Execute(MySqlCommand command)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (command)
            {
                command.Connection = connection;
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
