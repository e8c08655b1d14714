/*
 * Wraps ADO.NET access to the SQL Server database named by the StudentInfo connection string, with
 * one method each for non-query commands, single scalar values, filled DataSets and forward-only
 * readers. Each of these comes as a pair: one overload takes a CommandType, and the other passes
 * CommandType.Text. All four build their command through GetCommand and open a fresh connection
 * per call. ExecuteCommand, GetScalar and GetDataSet close their connection before returning.
 * GetReader instead hands back an open reader that owns its connection, so the caller must close
 * or dispose that reader.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;

namespace RandomNamesDAL
{
    /// <summary>
    /// 操作数据库基类
    /// </summary>
    public class DBHelp
    {
        //获取数据库连接语句
        private static string connString = ConfigurationManager.ConnectionStrings["StudentInfo"].ToString().Trim();

        #region  无返回值的增，删，改
        /// <summary>
        /// 无返回值的增，删，改
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static int ExecuteCommand(string sql, CommandType commandType, params SqlParameter[] param)
        {
            // Each call gets a new connection, and the using block disposes it even when
            // ExecuteNonQuery throws; the exception then reaches the caller.
            using (SqlConnection connection = new SqlConnection(connString))
            {
                // GetCommand builds the command without a connection, so one is attached here
                // before opening.
                SqlCommand command = GetCommand(sql, commandType, param);
                command.Connection = connection;
                connection.Open();
                // Returns the number of rows changed. For statements that are not insert, update
                // or delete, ADO.NET returns -1.
                int count = command.ExecuteNonQuery();
                // Clearing detaches the SqlParameter objects from this command. ADO.NET refuses to
                // add a parameter that already belongs to another command's collection, so this
                // lets the same instances be reused.
                command.Parameters.Clear();
                connection.Close();

                //释放资源
                command.Dispose();
                command = null;
                return count;
            }
        }

        /// <summary>
        /// 无返回值的增，删，改默认高率类型
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static int ExecuteCommand(string sql, params SqlParameter[] param)
        {
            // Plain SQL text is the default command type for callers that do not pass one.
            return ExecuteCommand(sql, CommandType.Text, param);
        }
        #endregion

        #region  返回一个值
        /// <summary>
        /// 返回DbDataAdapter中的第一行第一列
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static Object GetScalar(string sql, CommandType commandType, params SqlParameter[] param)
        {
            using (SqlConnection connection = new SqlConnection(connString))
            {
                SqlCommand command = GetCommand(sql, commandType, param);
                command.Connection = connection;
                connection.Open();
                // ExecuteScalar returns the first column of the first row. It gives null when
                // there are no rows and DBNull.Value when that cell is NULL; Convert.ToInt32 turns
                // null into 0 but throws on DBNull.
                object obj = command.ExecuteScalar();
                command.Parameters.Clear();
                connection.Close();
                //释放资源
                command.Dispose();
                command = null;
                return obj;
            }
        }

        /// <summary>
        /// 返回DbDataAdapter的第1行第1列,默认高率类型
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static Object GetScalar(string sql,params SqlParameter[] param)
        {
            return GetScalar(sql, CommandType.Text, param);
        }
        #endregion        

        #region  返回一个集合
        /// <summary>
        /// 通过sql语句和参数返回一个数据集合
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static DataSet GetDataSet(string sql, CommandType commandType, params SqlParameter[] param)
        {
            using (SqlConnection connection = new SqlConnection(connString))
            {
                SqlCommand command=GetCommand(sql, commandType, param);
                command.Connection = connection;                
                // The connection is never opened here, because SqlDataAdapter.Fill opens a closed
                // connection itself and closes it again when it is done.
                SqlDataAdapter data = new SqlDataAdapter();
                data.SelectCommand = command;                
                DataSet myset = new DataSet();
                // The first result set goes into a table named "Table". Further result sets from
                // the same query become Table1, Table2 and so on.
                data.Fill(myset, "Table");
                //释放资源 
                command.Parameters.Clear();
               
                command.Dispose();
                command = null;
                return myset;
            }

        }

        /// <summary>
        /// 通过sql语句和参数返回一个数据集合,默认高率类型
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static DataSet GetDataSet(string sql, params SqlParameter[] param)
        {
            return GetDataSet(sql, CommandType.Text, param);
        }
        #endregion

        #region  获取数据集内容SqlReader同一时间只能处理一条数据

        /// <summary>
        /// 使用DataReader循环读取数据库内容
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <param name="param"></param>
        public static SqlDataReader GetReader(string sql, CommandType commandType, params SqlParameter[] param)
        {

            // The connection is not wrapped in a using block because it has to stay open after
            // this method returns, for as long as the reader is in use.
            SqlConnection connection = new SqlConnection(connString);
            SqlCommand command = GetCommand(sql, commandType, param);
            command.Connection = connection;
            SqlDataReader mydatareader=null;
            try
            {
                connection.Open();
                // CloseConnection ties the connection's life to the reader: closing or disposing
                // the returned reader also closes this connection.
                mydatareader = command.ExecuteReader(CommandBehavior.CloseConnection);
                
            }
            catch (Exception e)
            {
                // Closes the connection on any failure, because no reader exists yet to own it.
                connection.Close();
                throw e;
            }
            return mydatareader;
        }

        /// <summary>
        /// 使用DataReader循环读取数据库内容，默认数据库类型
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        public static SqlDataReader GetReader(string sql, params SqlParameter[] param)
        {
            return GetReader(sql, CommandType.Text, param);
        }
        #endregion

        #region  创建SqlCommand对象

        /// <summary>
        /// 创建SqlCommand对象
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="commandType"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private static SqlCommand GetCommand(string sql, CommandType commandType, params SqlParameter[] param)
        {
            // The command is returned without a connection; each caller attaches its own before
            // executing it.
            SqlCommand command = new SqlCommand();
            command.CommandText = sql;
            command.CommandType = commandType;
            // The no-parameter callers pass an empty array, and for that case AddRange is skipped.
            if (param.Length > 0)
            {
                command.Parameters.AddRange(param);
            }
            return command;
        }
        #endregion
    }
}
