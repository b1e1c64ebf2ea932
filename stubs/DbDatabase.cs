// Stand-in for the map application's SDK: its data access base, handing on to the ADO.NET
// provider that the connection string names.
using System;
using System.Data;
using System.Data.Common;

namespace Talbenor.DataAccess
{
    /// <summary>
    /// Stand-in: runs queries through the DbProviderFactories provider of the given name.
    /// </summary>
    public class DbDatabase
    {
        public DbConnection GetDbConnection(string connectionString, string provider)
        {
            DbConnection connection = DbProviderFactories.GetFactory(provider).CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        /// <summary>
        /// The placeholder for a parameter; a name already prefixed is kept as it is.
        /// </summary>
        public string GetDBParameterString(string name, string provider)
        {
            return name.StartsWith("@") ? name : "@" + name;
        }

        public IDataParameter GetParameter(string name, object value, string provider)
        {
            DbParameter parameter = DbProviderFactories.GetFactory(provider).CreateParameter();
            parameter.ParameterName = GetDBParameterString(name, provider);
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        /// <summary>
        /// Fills table with the rows of the query, run on the given connection.
        /// </summary>
        public void RunQuery(DbConnection connection, string connectionString, string query, IDataParameter[] parameters, DataTable table, string provider)
        {
            using (DbDataAdapter adapter = DbProviderFactories.GetFactory(provider).CreateDataAdapter())
            using (adapter.SelectCommand = CreateCommand(connection, query, parameters))
            {
                adapter.Fill(table);
            }
        }

        public void RunQuery(DbConnection connection, string query, IDataParameter[] parameters, out int rowsAffected, string provider)
        {
            using (DbCommand command = CreateCommand(connection, query, parameters))
            {
                rowsAffected = command.ExecuteNonQuery();
            }
        }

        private static DbCommand CreateCommand(DbConnection connection, string query, IDataParameter[] parameters)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = query;
            foreach (IDataParameter parameter in parameters)
            {
                // A copy, so that one parameter object can serve several commands.
                DbParameter copy = command.CreateParameter();
                copy.ParameterName = parameter.ParameterName;
                copy.Value = parameter.Value;
                command.Parameters.Add(copy);
            }
            return command;
        }
    }
}
