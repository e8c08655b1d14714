/*
 * Serializable pairing of a category name with a list of student number strings.
 */
using System;
using System.Collections.Generic;

namespace RandomNamesModel
{
    [Serializable]
    public class Hong
    {
        /// <summary>
        /// 哄的类别
        /// </summary>
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 包含的学生编号
        /// </summary>
        private List<String> stuNoList;

        public Hong()
        {
            // The constructor starts the list empty, so callers can add entries at once; the
            // setter can still replace it with null.
            StuNoList = new List<string>();
        }
        public List<String> StuNoList
        {
            get { return stuNoList; }
            set { stuNoList = value; }
        }
    }
}
