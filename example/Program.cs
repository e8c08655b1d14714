/*
 * Runs the app once from end to end. It adds a class named by the first argument and stores two
 * sample students in it. It then gets them as JSON by dispatching through AjaxFrame to StudentPage
 * and exports the class to an .xls file in the current directory. GetStudents is reached by its
 * AjaxMethod name and is never called directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AjaxFrame;
using RandomNamesBLL;
using RandomNamesModel;

namespace Example
{
    /// <summary>
    /// 页面：按班级返回学生的JSON
    /// </summary>
    public class StudentPage
    {
        [AjaxMethod(MethodName = "GetStudents")]
        public string GetStudents(int classid)
        {
            return JavascriptSer.Serializer(StudentInfoManager.GetStuListByClassId(classid));
        }
    }

    public class Program
    {
        public static void Main(string[] args)
        {
            // With no argument the name is empty, which AddClass refuses with 0 (see ClassTests),
            // so the program prints that result and stops.
            string classname = args.Length > 0 ? args[0] : "";
            int added = ClassNoManager.AddClass(classname);
            Console.WriteLine("AddClass(\"{0}\") = {1}", classname, added);
            if (added == 0)
                return;

            // If several classes share the name, the one with the highest ClassID is used; Last
            // throws if none matches.
            ClassNo classno = ClassNoManager.GetClassNoList().Where(c => c.ClassName == classname).OrderBy(c => c.ClassID).Last();
            string[][] students = { new[] { "01", "张三", "男" }, new[] { "02", "李四", "女" } };
            foreach (string[] s in students)
            {
                // The student number is the class ID followed by the suffix: ClassID 7 and "01"
                // give "701". IsNewStu skips numbers already stored, so a rerun adds no
                // duplicates.
                string stuno = classno.ClassID + s[0];
                if (StudentInfoManager.IsNewStu(stuno))
                    StudentInfoManager.AddStu(new StudentInfo { StuNo = stuno, StuName = s[1], Sex = s[2], ClassNo = classno });
            }

            AjaxAction.ExecuteRedirect(new StudentPage(), "GetStudents", classno.ClassID);
            Console.WriteLine(AjaxAction.ResponseText);

            string file = Path.GetFullPath(classname + ".xls");
            Dictionary<string, IList<StudentInfo>> list = new Dictionary<string, IList<StudentInfo>>();
            list[classname] = StudentInfoManager.GetStuListByClassId(classno.ClassID);
            // The export reports false on a path it can't write, so the path is printed only on
            // success.
            if (ExcelManager.StudentInfoToExcel(file, list))
                Console.WriteLine(file);
        }
    }
}
