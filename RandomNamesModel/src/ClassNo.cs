/*
 * Plain serializable record of a class's number and name, kept in private fields behind
 * properties; StudentInfo holds one of these to give a student's class.
 */
using System;

namespace RandomNamesModel
{
    /// <summary>
    /// 班级信息
    /// </summary>
    [Serializable]
    public class ClassNo
    {
        /// <summary>
        /// 班级编号
        /// </summary>
        private int classID;

        public int ClassID
        {
            get { return classID; }
            set { classID = value; }
        }

        /// <summary>
        /// 班级名称
        /// </summary>
        private string className;

        public string ClassName
        {
            get { return className; }
            set { className = value; }
        }
    }
}
