/*
 * Passes student-record operations through to StudentInfoService and edits the student-number
 * lists kept in Hong files in the "宏" folder. GetStuListByClassId(string) reads a Hong file by its
 * full file name and returns the Hong's StuNoList. DelStuFromList removes one number from that
 * list and saves it back through ClassNoManager.AddNewHong, which overwrites the file of the same
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using RandomNamesModel;
using RandomNamesDAL;

namespace RandomNamesBLL
{
    public class StudentInfoManager
    {
        public static int AddStu(StudentInfo studentinfo)
        {
            return StudentInfoService.AddStu(studentinfo);
        }

        public static bool IsNewStu(string stuno)
        {
            return StudentInfoService.IsNewStu(stuno);
        }

        public static IList<StudentInfo> GetStudentInfoList()
        {
            return StudentInfoService.GetStudentInfoList();
        }

        public static int DelStu(string stuno)
        {
            // The marks rows are removed before the student record itself is deleted.
            StudentMarksService.DelStuMarks(stuno);
            StudentMarksService.DelStuMarks(stuno);
            return StudentInfoService.DelStu(stuno);
        }

        public static IList<StudentInfo> GetStuInfoByCondition(string columnname, string condition)
        {
            return StudentInfoService.GetStuInfoByCondition(columnname, condition);
        }

        public static StudentInfo GetStudentInfoByStuNo(string stuno)
        {
            return StudentInfoService.GetStudentInfoByStuNo(stuno);
        }

        public static int UpdateStuInfo(StudentInfo stuinfo)
        {
            return StudentInfoService.UpdateStuInfo(stuinfo);
        }

        public static IList<StudentInfo> GetStuListByClassId(int classid)
        {
            // A classid of -1 returns a new empty list without any call to the data layer.
            if (classid != -1)
            {
                return StudentInfoService.GetStuListByClassId(classid);
            }
            return new List<StudentInfo>();
        }

        public static void DelStuFromList(string stuno, string hongname)
        {
            List<string> stulist = GetStuListByClassId(hongname);
            // Only the first matching number is removed; the break right after Remove means the
            // shifted indices are never read.
            for (int i = 0; i < stulist.Count; i++)
                if (stulist[i] == stuno)
                {
                    stulist.Remove(stulist[i]);
                    break;
                }
            Hong hong = new Hong();
            hong.StuNoList = stulist;
            // Cutting at the first "." turns "a.HONG" into "a", and AddNewHong appends ".HONG"
            // again, so the same file is overwritten.
            hong.Name = hongname.Substring(0, hongname.IndexOf("."));
            ClassNoManager.AddNewHong(hong);
        }

        public static List<string> GetStuListByClassId(string name)
        {
            // If opening or deserializing fails, the error is logged and the StuNoList of this
            // freshly constructed Hong is returned instead.
            Hong hong = new Hong();
            try
            {
                // The name must include its extension, as in the names GetHongList returns.
                using (FileStream fs = new FileStream(Directory.GetCurrentDirectory() + "/宏/" + name, FileMode.Open,
                    FileAccess.Read))
                {
                    BinaryFormatter formatter = new BinaryFormatter();

                    hong = (Hong)formatter.Deserialize(fs);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogs.appendLogs("StudentInfoManager", ex.Message, "getStuListByClassId(string path)");
            }
            return hong.StuNoList;
        }
    }
}
