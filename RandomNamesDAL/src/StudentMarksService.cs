/*
 * Reads and deletes rows of the stumarks table through DBHelp, mapping each row to a StuMarks
 * whose four option counts come from the columns optiona to optiond. The student number in each
 * row is resolved through StudentInfoService.GetStudentInfoByStuNo. Each mark row therefore costs
 * one student query, which in turn queries the class table. The reading helper catches its own
 * exceptions, logs them and returns whatever it has collected up to that point. DelStuMarks does
 * not catch, so its errors reach the caller.
 */
using System;
using System.Collections.Generic;
using RandomNamesModel;
using System.Data.SqlClient;

namespace RandomNamesDAL
{
    public class StudentMarksService
    {

        #region  根据sql语句获取学生的测试的成绩
        /// <summary>
        /// 根据sql语句获取学生的测试的成绩
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="sqlparams"></param>
        /// <returns></returns>
        private static IList<StuMarks> GetStuMarksBySql(string sql, params SqlParameter[] sqlparams)
        {
            // Stays null when there are no rows or when the query fails before any row is read.
            IList<StuMarks> stumark = null;
            try
            {
            using (SqlDataReader myreader = DBHelp.GetReader(sql, sqlparams))
            {
                if (myreader.HasRows)
                {
                    stumark = new List<StuMarks>();
                    while (myreader.Read())
                    {
                        StuMarks marks = new StuMarks();

                        // Convert.ToInt32 throws on a DBNull cell, which ends the loop through the
                        // catch below with the rows read so far.
                        marks.OptionA = Convert.ToInt32(myreader["optiona"]);
                        marks.OptionB = Convert.ToInt32(myreader["optionb"]);
                        marks.OptionC = Convert.ToInt32(myreader["optionc"]);
                        marks.OptionD = Convert.ToInt32(myreader["optiond"]);
                        // StuNo holds a full StudentInfo here, or null when no stuinfo row has
                        // that number.
                        marks.StuNo = StudentInfoService.GetStudentInfoByStuNo(myreader["stuno"].ToString());

                        stumark.Add(marks);
                    }
                }
                myreader.Close();
            }
            }
            catch (System.Exception ex)
            {
                ExceptionLogs.appendLogs("StudentMarksService", ex.Message, "GetStuMarksBySql(string sql, params SqlParameter[] sqlparams)");
            }
            return stumark;
        }
        #endregion

        #region  根据学号获取学生测试成绩

        /// <summary>
        /// 根据学号获取学生测试成绩
        /// </summary>
        /// <param name="stuno"></param>
        /// <returns></returns>
        public static StuMarks GetStuMarksByStuNo(string stuno)
        {
            string sql = @"select*from stumarks where stuno=@stuno";
            SqlParameter sqlparam = new SqlParameter("@stuno", stuno);
            StuMarks studentmark = null;
            IList<StuMarks> stumarks = StudentMarksService.GetStuMarksBySql(sql, sqlparam);
            // Covers both the helper's null, for no rows or an early failure, and an empty list.
            if (!(stumarks==null|| stumarks.Count==0))
            {
                // Only the first mark row for this student is used.
                studentmark = stumarks[0];
            }
            return studentmark;
            
        }
        #endregion

        #region  删除学生成绩
        /// <summary>
        /// 删除学生成绩
        /// </summary>
        /// <param name="stuno"></param>
        /// <returns></returns>
        public static int DelStuMarks(string stuno)
        {
            string sql = @"delete from stumarks where stuno=@stuno";
            SqlParameter sqlparam = new SqlParameter("@stuno", stuno);
            // Returns the number of deleted rows, which is 0 when the student has no marks.
            // Exceptions are not caught here.
            return DBHelp.ExecuteCommand(sql, sqlparam);
        }
        #endregion
    }
}
