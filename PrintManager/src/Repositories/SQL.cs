/*
 * Runs raw SQL with positional parameters against a connection string built once at type
 * initialization. Values bind in order to @Param0, @Param1 and so on. Both Select and Execute
 * check that every supplied value has a placeholder and that no further placeholder follows.
 * Select fills a DataTable through SqlDataAdapter, while Execute opens the connection itself and
 * closes it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PrintManager.Repositories
{
    public class SQL
    {
        /// <summary>
        /// Computed once when the class is first used, so later changes to the connection options
        /// are not picked up.
        /// </summary>
        public static readonly string connectionString = CreateConnectionString();

        internal const string RegistryPath = @"SOFTWARE\Print Manager\Print Manager Plus";

        [Obsolete]
        private static string CreateConnectionString()
        {
            var dboptions = new PMDatabaseConnectionOptions(true);
            return dboptions.GetConnectionString(true);
        }

        public static DataTable Select(string query, object[] parameters)
        {
            SqlConnection _connection = new SqlConnection(connectionString);
            SqlCommand _command = new SqlCommand(query, _connection);

            int _paramCounter = 0;
            foreach (object param in parameters)
            {
                // This is a substring test, so the text @Param1 is also found inside @Param10.
                if (!query.Contains("@Param" + _paramCounter))
                    throw new ArgumentException(string.Format("Invalid SQL query: more parameters passed in than were found in the query string (@Param{0} not found)", _paramCounter));
                // The string "NULL" is sent as DBNull, which is how callers pass a database NULL.
                // A null element throws at GetType.
                if (param.GetType() == typeof(String) && Convert.ToString(param) == "NULL")
                    _command.Parameters.Add(new SqlParameter("@Param" + _paramCounter, DBNull.Value));
                else _command.Parameters.Add(new SqlParameter("@Param" + _paramCounter, param));
                ++_paramCounter;
            }
            // After the loop the counter equals the number of values. With two values, the query
            // must not contain @Param2.
            if (query.Contains("@Param" + _paramCounter))
                throw new ArgumentException(string.Format("Invalid SQL query: fewer parameters passed in than were found in the query string (@Param{0} not found)", _paramCounter));

            SqlDataAdapter _sda = new SqlDataAdapter(_command);
            DataTable _result = new DataTable();
            // Fill opens the closed connection and closes it again afterwards, so this method
            // never calls Open.
            _sda.Fill(_result);
            return _result;
        }

        public static DataTable Select(string query)
        {
            return Select(query, new object[] { });
        }

        public static int Execute(string command, object[] parameters)
        {
            SqlConnection _connection = new SqlConnection(connectionString);
            SqlCommand _command = new SqlCommand(command, _connection);

            int _paramCounter = 0;
            foreach (object param in parameters)
            {
                if (!command.Contains("@Param" + _paramCounter))
                    throw new ArgumentException(string.Format("Invalid SQL query: more parameters passed in than were found in the query string (@Param{0} not found)", _paramCounter));
                if (param.GetType() == typeof(String) && Convert.ToString(param) == "NULL")
                    _command.Parameters.Add(new SqlParameter("@Param" + _paramCounter, DBNull.Value));
                else _command.Parameters.Add(new SqlParameter("@Param" + _paramCounter, param));
                ++_paramCounter;
            }
            if (command.Contains("@Param" + _paramCounter))
                throw new ArgumentException(string.Format("Invalid SQL query: fewer parameters passed in than were found in the query string (@Param{0} not found)", _paramCounter));

            // The connection opens only after validation, so argument errors throw before any
            // connection is made. The finally block closes it even if the command fails.
            _connection.Open();
            int _result;
            try
            {
                // Returns the affected-row count. For statements such as SELECT, ADO.NET reports
                // -1.
                _result = _command.ExecuteNonQuery();
            }
            finally
            {
                _connection.Close();
            }

            return _result;
        }

        public static int Execute(string command)
        {
            return Execute(command, new object[] { });
        }
    }
}
