/*
 * Reads and changes rows of the classno table and counts stuinfo rows per class, all through the
 * static DBHelp helpers. Every query that returns classes goes through one private reader routine
 * that maps each row's classid and classname into a ClassNo, and the public methods differ only in
 * the SQL and parameters they pass. The insert, delete, update and count methods catch any
 * exception, write it to ExceptionLogs and return 0, so a return of 0 covers both a failure and
 * zero affected rows. The read methods do not catch, so reader errors reach their callers.
 */
using System;
using System.Collections.Generic;
using RandomNamesModel;
using System.Data.SqlClient;

namespace RandomNamesDAL
{
    public class ClassNoService
    {
        #region  根据sql语句获取班级信息

        /// <summary>
        /// Returns null, not an empty list, when the query yields no rows; otherwise it returns one
        /// ClassNo per row, in reader order. DBHelp opened the reader with
        /// CommandBehavior.CloseConnection, so ending the reader here also closes its connection.
        /// </summary>
        private static IList<ClassNo> GetClassNosBySql(string sql, params SqlParameter[] sqlparams)
        {
            IList<ClassNo> classnolist = null;
            using (SqlDataReader myreader =DBHelp.GetReader(sql, sqlparams))
            {
                if (myreader.HasRows)
                {
                    classnolist = new List<ClassNo>();
                    while (myreader.Read())
                    {
                        ClassNo classno = new ClassNo();
                        
                        // Convert.ToInt32 throws on a DBNull classid, and nothing in this method
                        // catches that exception.
                        classno.ClassID = Convert.ToInt32(myreader["classid"]);
                        classno.ClassName = myreader["classname"].ToString();

                        classnolist.Add(classno);
                    }
                }
                myreader.Close();
            }
            return classnolist;
        }
        #endregion

        #region 获取班级列表

        /// <summary>
        /// 获取班级列表
        /// </summary>
        public static IList<ClassNo> getAllClassNo()
        {
            IList<ClassNo> classnolist = null;
            string sql = @"select*from classno";
            // An empty parameter array makes GetCommand skip adding parameters.
            classnolist = GetClassNosBySql(sql, new SqlParameter[0]);
            // Turns the helper's null for an empty table into an empty list, so callers can
            // iterate over the result without a null check.
            if (classnolist == null)
            {
                classnolist = new List<ClassNo>();
            }
            return classnolist;
        }
        #endregion
        #region  向数据库添加班级
        /// <summary>
        /// 添加班级
        /// </summary>
        /// <param name="classname"></param>
        /// <returns></returns>
        public static int AddClass(string classname)
        {
            int rowsnum = 0;
            // The insert names no columns, so under SQL rules this single value must line up with
            // the table's only value-taking column.
            string sql = @"insert into classno values(@classname)";
            SqlParameter sqlparam = new SqlParameter("@classname", classname);
            try
            {
                 // ExecuteNonQuery reports the affected rows, so a successful insert gives 1. If
                 // it throws, rowsnum keeps its initial 0.
                 rowsnum= DBHelp.ExecuteCommand(sql, sqlparam);
            }
            catch (System.Exception ex)
            {
                ExceptionLogs.appendLogs("ClassNoService", ex.Message, "AddClass(string classname)");
            }
            return rowsnum;
        }
        #endregion

        #region  从数据库中删班级除班级

        /// <summary>
        /// 删除班级
        /// </summary>
        /// <returns></returns>
        public static int DelClass(int classid)
        {
            int rowsnum = 0;
            // Returns 1 when the class existed and 0 when it did not or when the delete threw.
            string sql = @"delete from classno where classid=@classid";
            SqlParameter sqlparam = new SqlParameter("@classid", classid);
            try
            {
                rowsnum = DBHelp.ExecuteCommand(sql, sqlparam);
            }
            catch (System.Exception ex)
            {
                ExceptionLogs.appendLogs("ClassNoService", ex.Message, "DelClass(int classid)");
            }
            return rowsnum;
        }
        #endregion

        #region  获取指定班级班级的人数
        /// <summary>
        /// 获取指定班级班级的人数
        /// </summary>
        /// <returns></returns>
        public static int GetStuCount(int classid)
        {
            int count = 0;
            string sql = @"select count(*) from stuinfo where classid=@classid";
            SqlParameter sqlparam = new SqlParameter("@classid", classid);
            try
            {
                // count(*) always yields one integer row, so a class with no students gives 0
                // rather than null. For example, classid 3 with two stuinfo rows gives 2.
                count =Convert.ToInt32(DBHelp.GetScalar(sql, sqlparam));
            }
            catch (System.Exception ex)
            {
                ExceptionLogs.appendLogs("ClassNoService", ex.Message, "GetStuCount(int classid)");
            }
            return count;
        }
        #endregion

        #region  更新班级信息
        /// <summary>
        /// 更新班级信息
        /// </summary>
        /// <returns></returns>
        public static int UpdateClass(ClassNo classno)
        {
            int rowsnum = 0;
            string sql = @"update classno set classname=@classname where classid=@classid";
            // The parameters are matched by name, so their order in this array does not have to
            // follow the SQL text.
            SqlParameter[] sqlparams = { new SqlParameter("@classname", classno.ClassName), new SqlParameter("@classid", classno.ClassID) };
            try
            {
                rowsnum = DBHelp.ExecuteCommand(sql, sqlparams);
            }
            catch (System.Exception ex)
            {
                ExceptionLogs.appendLogs("ClassNoService", ex.Message, "updateClass(ClassNo classno)");
            }
            return rowsnum;
        }
        #endregion

        public static ClassNo GetClassInfoByClassId(int classid)
        {
            string sql = @"select*from classno where classid=@classid";
            SqlParameter sqlparam = new SqlParameter("@classid", classid);
            // The helper returns null rather than an empty list, so a missing class gives null.
            IList<ClassNo> classnolist = GetClassNosBySql(sql, sqlparam);
            // If several rows match, only the first is returned.
            return classnolist == null ? null : classnolist[0];
        }
    }   
}
