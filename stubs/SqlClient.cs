// Stand-in for System.Data.SqlClient: SQL Server can't be had here, so the DAL's SQL goes to
// PostgreSQL through Npgsql. It holds only what DBHelp calls. The one piece of T-SQL that
// PostgreSQL can't read, a [bracketed] name, is turned into a "quoted" one; a database error
// comes back as SqlException.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal NpgsqlConnection connection;

        public SqlConnection(string connectionString)
        {
            connection = new NpgsqlConnection(connectionString);
        }

        public void Open()
        {
            SqlCommand.Run(() => { connection.Open(); return 0; });
        }

        public void Close()
        {
            connection.Close();
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }

    public class SqlParameter : NpgsqlParameter
    {
        public SqlParameter(string parameterName, object value) : base(parameterName, value)
        {
        }
    }

    public class SqlCommand : IDisposable
    {
        private static readonly Regex bracketedName = new Regex(@"\[((?:[^\]]|\]\])*)\]");
        internal NpgsqlCommand command = new NpgsqlCommand();

        public string CommandText
        {
            // Setter only, unlike SqlClient. Inside a bracketed name, "]]" becomes "]" and any
            // double quote is doubled, so [a]]b] turns into "a]b".
            set { command.CommandText = bracketedName.Replace(value, m => "\"" + m.Groups[1].Value.Replace("]]", "]").Replace("\"", "\"\"") + "\""); }
        }

        public CommandType CommandType
        {
            set { command.CommandType = value; }
        }

        public SqlConnection Connection
        {
            set { command.Connection = value.connection; }
        }

        /// <summary>
        /// Returns Npgsql's parameter collection rather than a SqlParameterCollection.
        /// </summary>
        public NpgsqlParameterCollection Parameters
        {
            get { return command.Parameters; }
        }

        public int ExecuteNonQuery()
        {
            return Run(command.ExecuteNonQuery);
        }

        public object ExecuteScalar()
        {
            return Run(command.ExecuteScalar);
        }

        public SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            return new SqlDataReader(Run(() => command.ExecuteReader(behavior)));
        }

        public void Dispose()
        {
            command.Dispose();
        }

        /// <summary>
        /// Only NpgsqlException is turned into SqlException. The result carries just the message
        /// and inner exception, without SqlClient's error number or error collection.
        /// </summary>
        internal static T Run<T>(Func<T> work)
        {
            try
            {
                return work();
            }
            catch (NpgsqlException ex)
            {
                throw new SqlException(ex.Message, ex);
            }
        }
    }

    public class SqlDataReader : IDisposable
    {
        private NpgsqlDataReader reader;

        internal SqlDataReader(NpgsqlDataReader reader)
        {
            this.reader = reader;
        }

        public bool HasRows
        {
            get { return reader.HasRows; }
        }

        public object this[string name]
        {
            get { return reader[name]; }
        }

        public bool Read()
        {
            return SqlCommand.Run(reader.Read);
        }

        public void Close()
        {
            reader.Close();
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }

    public class SqlDataAdapter
    {
        public SqlCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(SelectCommand.command))
                return SqlCommand.Run(() => adapter.Fill(dataSet, srcTable));
        }
    }

    public class SqlException : DbException
    {
        internal SqlException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
