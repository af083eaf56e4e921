// Stand-in for Microsoft.Practices.EnterpriseLibrary.Data, which no registry here serves: only the
// members that the site calls, running stored procedures on MariaDB through MySqlConnector.
using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        /// <summary>The database of the connectionStrings entry of that name.</summary>
        public static Database CreateDatabase(string name)
        {
            return new Database(ConfigurationManager.ConnectionStrings[name].ConnectionString);
        }
    }

    public class Database
    {
        private readonly string connectionString;

        public Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>Runs the procedure with the values in the order of its parameters; null when it returns no result set.</summary>
        public object ExecuteScalar(string storedProcedureName, params object[] parameterValues)
        {
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = GetStoredProcCommand(connection, storedProcedureName, parameterValues))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>Runs the procedure with the values in the order of its parameters and returns its result sets.</summary>
        public DataSet ExecuteDataSet(string storedProcedureName, params object[] parameterValues)
        {
            DataSet dataSet = new DataSet();
            using (MySqlConnection connection = new MySqlConnection(connectionString))
            using (MySqlCommand command = GetStoredProcCommand(connection, storedProcedureName, parameterValues))
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
            {
                adapter.Fill(dataSet);
            }
            return dataSet;
        }

        private static MySqlCommand GetStoredProcCommand(MySqlConnection connection, string storedProcedureName, object[] parameterValues)
        {
            connection.Open();
            MySqlCommand command = new MySqlCommand(storedProcedureName, connection);
            command.CommandType = CommandType.StoredProcedure;
            MySqlCommandBuilder.DeriveParameters(command);
            for (int i = 0; i < parameterValues.Length; i++)
            {
                command.Parameters[i].Value = parameterValues[i] ?? DBNull.Value;
            }
            return command;
        }
    }
}
