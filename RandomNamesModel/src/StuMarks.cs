/*
 * Serializable record tying one StudentInfo reference to four integer counters, OptionA through
 * OptionD. Every property is a plain get/set with no validation.
 */
using System;

namespace RandomNamesModel
{
    [Serializable]
    public class StuMarks
    {/// <summary>
     /// A类同学编号
     /// </summary>
        private StudentInfo stuNo;

        /// <summary>
        /// This holds a StudentInfo reference rather than a number, and it stays null until
        /// assigned.
        /// </summary>
        public StudentInfo StuNo
        {
            get { return stuNo; }
            set { stuNo = value; }
        }
        /// <summary>
        /// 选项A
        /// </summary>
        private int optionA;

        /// <summary>
        /// All four option values default to zero on construction, and any int, including a
        /// negative one, is stored as given.
        /// </summary>
        public int OptionA
        {
            get { return optionA; }
            set { optionA = value; }
        }
        /// <summary>
        /// 选项B
        /// </summary>
        private int optionB;

        public int OptionB
        {
            get { return optionB; }
            set { optionB = value; }
        }
        /// <summary>
        /// 选项C
        /// </summary>
        private int optionC;

        public int OptionC
        {
            get { return optionC; }
            set { optionC = value; }
        }
        /// <summary>
        /// 选项D
        /// </summary>
        private int optionD;

        public int OptionD
        {
            get { return optionD; }
            set { optionD = value; }
        }
       
    }
}
