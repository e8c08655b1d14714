/*
 * Plain serializable record of one student: number, name and sex as strings, and the class as a
 * whole ClassNo object rather than a bare ID. The tests look students up, update and delete them
 * by number, and update every other field.
 */
using System;

namespace RandomNamesModel
{
    /// <summary>
    /// 学生信息
    /// </summary>
    [Serializable]
    public class StudentInfo
    {
        /// <summary>
        /// 学号
        /// </summary>
        private string stuNo;

        public string StuNo
        {
            get { return stuNo; }
            set { stuNo = value; }
        }

        /// <summary>
        /// 学生姓名
        /// </summary>
        private string stuName;

        public string StuName
        {
            get { return stuName; }
            set { stuName = value; }
        }

        /// <summary>
        /// 性别
        /// </summary>
        private string sex;

        public string Sex
        {
            get { return sex; }
            set { sex = value; }
        }

        /// <summary>
        /// 所在班级
        /// </summary>
        private ClassNo classNo;

        /// <summary>
        /// May be left null; JavascriptSer keeps it null after a round trip to JSON and back.
        /// </summary>
        public ClassNo ClassNo
        {
            get { return classNo; }
            set { classNo = value; }
        }
    }
}
