/*
 * Reads and changes rows of the stuinfo table through DBHelp, turning each row into a StudentInfo.
 * Every query goes through GetStudentInfoBySql, which also calls
 * ClassNoService.GetClassInfoByClassId for each row. Reading n students therefore runs n more
 * queries on the class table, each on its own connection, while the student reader is still open.
 * The write and check methods catch exceptions, log them to ExceptionLogs and return 0 or false.
 * The read methods let database errors reach the caller, and the list readers return null, not an
 * empty list, when no rows match.
 */
using System;
using System.Collections.Generic;
using RandomNamesModel;
using System.Data.SqlClient;

namespace RandomNamesDAL
{
    public class StudentInfoService
    {
        #region  根据sql语句获取学生信息
        /// <summary>
        /// 根据sql语句获取学生信息
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="sqlparams"></param>
        /// <returns></returns>
        private static IList<StudentInfo> GetStudentInfoBySql(string sql, params SqlParameter[] sqlparams)
        {
            // This stays null when the query has no rows, so callers must check for null rather
            // than for an empty list.
            IList<StudentInfo> studentinfo = null;
            using (SqlDataReader myreader = DBHelp.GetReader(sql, sqlparams))
            {
                if(myreader.HasRows)
                {
                studentinfo = new List<StudentInfo>();
                while (myreader.Read())
                {
                    StudentInfo stuinfo = new StudentInfo();
                    // ClassNo is set to null when no classno row has this classid.
                    stuinfo.ClassNo = ClassNoService.GetClassInfoByClassId(Convert.ToInt32(myreader["classid"]));
                    stuinfo.Sex = myreader["sex"].ToString();
                    stuinfo.StuName = myreader["stuname"].ToString();
                    stuinfo.StuNo = myreader["stuno"].ToString();
                    studentinfo.Add(stuinfo);
                }                
                }
                myreader.Close();
            }
            return studentinfo;
        }
        #endregion

        #region  向数据库中添加新学生信息
        /// <summary>
        /// 向数据库中添加新学生信息
        /// </summary>
        /// <param name="studentinfo"></param>
        /// <returns></returns>
        public static int AddStu(StudentInfo studentinfo)
        {
            int rowsnum = 0;
            // The insert names no columns, so the four values must follow stuinfo's column order:
            // stuno, stuname, sex, classid.
            string sql = @"insert into stuinfo values(@stuno,@stuname,@sex,@classid)";
            // studentinfo.ClassNo must not be null. Its ClassID is read here, outside the try
            // block, so a NullReferenceException would reach the caller.
            SqlParameter[] sqlparams = { new SqlParameter("@stuno", studentinfo.StuNo), new SqlParameter("@stuname", studentinfo.StuName), new SqlParameter("@sex", studentinfo.Sex), new SqlParameter("@classid", studentinfo.ClassNo.ClassID) };
            try
            {
                 rowsnum= DBHelp.ExecuteCommand(sql, sqlparams);
             }
             catch (System.Exception ex)
             {
                ExceptionLogs.appendLogs("StudentInfoService", ex.Message, "AddStu(StudentInfo studentinfo)");
            }
            return rowsnum;
        }
        #endregion

        #region  新学号
        /// <summary>
        /// 学号是否为新学号
        /// </summary>
        /// <param name="stuno"></param>
        /// <returns></returns>
        public static bool IsNewStu(string stuno)
        {
            bool isnewstu = false;
            string sql = @"select count(*) from stuinfo where stuno=@stuno";
            SqlParameter sqlparam = new SqlParameter("@stuno", stuno);
            try
            {
                // count(*) gives 0 for a number not yet in stuinfo, and 1 or more for one that is.
                int stuno_num=Convert.ToInt32(DBHelp.GetScalar(sql, sqlparam));
                //从数据库查出的学生的数量
                //如果为0 则为新学号，否则为旧学号
                if (stuno_num == 0)
                {
                    isnewstu = true;
                }
                else
                {
                    isnewstu = false;
                }
            }
            catch (System.Exception ex)
            {
                // On a failed query isnewstu keeps its initial false, so an error reads the same
                // as a number that already exists.
                ExceptionLogs.appendLogs("StudentInfoService", ex.Message, "IsNewStu(string stuno)");
            }
            return isnewstu;
        }
        #endregion

        #region  获取学生信息
        /// <summary>
        /// 获取所有学生信息
        /// </summary>
        /// <returns></returns>
        public static IList<StudentInfo> GetStudentInfoList()
        {
            string sql = @"select*from stuinfo";
            // Returns null when stuinfo is empty.
            return GetStudentInfoBySql(sql, new SqlParameter[0]);
        }

        #endregion

        #region  删除学生
        /// <summary>
        /// 删除学生
        /// </summary>
        /// <param name="stuno"></param>
        /// <returns></returns>
        public static int DelStu(string stuno)
        {
            int rowsnum = 0;
            string sql = @"delete from stuinfo where stuno=@stuno";
            SqlParameter sqlparam = new SqlParameter("@stuno", stuno);
            try
            {
                // Only the stuinfo row is removed here; this student's marks are removed
                // separately, by StudentMarksService.DelStuMarks.
                rowsnum = DBHelp.ExecuteCommand(sql, sqlparam);
            }
            catch (System.Exception ex)
            {
                ExceptionLogs.appendLogs("StudentInfoService", ex.Message, "DelStu(string stuno)");
            }
            return rowsnum;
        }
        #endregion

        #region  通过指定的某一列及关键字来获取学生信息

        /// <summary>
        /// Returns the students whose given column contains condition as a substring, or every
        /// student when columnname is null or empty.
        /// </summary>
        public static IList<StudentInfo> GetStuInfoByCondition(string columnname, string condition)
        {
            string sql = string.Empty;
            SqlParameter[] sqlparams = new SqlParameter[0];
            if (!string.IsNullOrEmpty(columnname))
            {
                // A column name cannot be passed as a parameter, so it is put in brackets with any
                // ] doubled, which keeps it a single quoted identifier. For example, stu]name
                // becomes [stu]]name].
                sql = string.Format("select*from stuinfo where [{0}] like '%'+@condition+'%'", columnname.Replace("]", "]]"));
                // The search text is passed as a parameter, and a null condition becomes an empty
                // string. Inside '%' + '' + '%' that matches every non-NULL value of the column.
                sqlparams = new SqlParameter[] { new SqlParameter("@condition", condition ?? string.Empty) };
            }
            else
            {
                sql = @"select*from stuinfo";
            }
            return GetStudentInfoBySql(sql, sqlparams);
        }

        #endregion

        #region  更新学生信息
        /// <summary>
        /// 更新学生信息
        /// </summary>
        /// <returns></returns>
        public static int UpdateStuInfo(StudentInfo stuinfo)
        {
            int rowsnum = 0;
            string sql = @"update stuinfo set stuname=@stuname,sex=@sex,classid=@classid where stuno=@stuno";
            // stuno picks the row and is never changed. ClassNo must not be null because its
            // ClassID is read here, outside the try block.
            SqlParameter[] sqlparams = { new SqlParameter("@stuname", stuinfo.StuName), new SqlParameter("@sex", stuinfo.Sex), new SqlParameter("@classid", stuinfo.ClassNo.ClassID), new SqlParameter("@stuno", stuinfo.StuNo) };
            try
            {
                rowsnum = DBHelp.ExecuteCommand(sql, sqlparams);
            }
            catch (System.Exception ex)
            {
                ExceptionLogs.appendLogs("StudentInfoService", ex.Message, "updateStuInfo(StudentInfo stuinfo)");
            }
            return rowsnum;
        }
        #endregion

        #region 根据班级Id获取班级学生列表
        /// <summary>
        /// 根据班级Id获取班级学生列表
        /// </summary>
        /// <param name="classid">班级Id</param>
        /// <returns></returns>
        public static IList<StudentInfo> GetStuListByClassId(int classid)
        {
            // Returns null when the class has no students.
            string sql = @"select*from stuinfo where classid=@classid";
            SqlParameter sqlparam = new SqlParameter("@classid", classid);
            return GetStudentInfoBySql(sql, sqlparam);
        }
        #endregion

        #region  根据学号获取学生信息
        /// <summary>
        /// 根据学号获取学生信息
        /// </summary>
        /// <param name="stuno"></param>
        /// <returns></returns>
        public static StudentInfo GetStudentInfoByStuNo(string stuno)
        {
            string sql = @"select*from stuinfo where stuno=@stuno";
            SqlParameter sqlparam = new SqlParameter("@stuno", stuno);
            {
                // Returns the first matching student, or null when no row has this number.
                IList<StudentInfo> stulist = GetStudentInfoBySql(sql, sqlparam);
                if (stulist!=null)
                {
                    return stulist[0];
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion
    }
}
