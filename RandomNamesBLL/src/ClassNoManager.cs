/*
 * Passes class-record operations through to ClassNoService, and keeps Hong objects as
 * binary-serialized files in a "宏" folder under the current working directory. Deleting a class
 * first removes each of its students through StudentInfoService and only then deletes the class.
 * AddNewHong saves a file named Hong.Name plus ".HONG", GetHongList returns the bare file names in
 * the folder, and DelHong takes such a name with its extension. Errors while saving or deleting
 * are written to ExceptionLogs and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using RandomNamesModel;
using RandomNamesDAL;

namespace RandomNamesBLL
{
    public class ClassNoManager
    {
        public static IList<ClassNo> GetClassNoList()
        {
            return ClassNoService.getAllClassNo();
        }

        public static int AddClass(string classname)
        {
            // Only the exact empty string is rejected with 0 and no data-layer call; null or
            // whitespace names still go through to ClassNoService.
            if (classname == "")
                return 0;
            return ClassNoService.AddClass(classname);
        }

        public static int DelClass(int classid)
        {
            // Students are deleted one DelStu call per student number before the class row is
            // removed; a null list skips straight to the class delete.
            IList<StudentInfo> list = StudentInfoService.GetStuListByClassId(classid);
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    StudentInfoService.DelStu(list[i].StuNo);
                }
            }
            return ClassNoService.DelClass(classid);
        }

        public static int GetStuCount(int classid)
        {
            return ClassNoService.GetStuCount(classid);
        }

        public static int UpdateClass(ClassNo classno)
        {
            return ClassNoService.UpdateClass(classno);
        }

        public static bool IsExist(string path)
        {
            // Takes the bare name and appends ".HONG" itself, whereas DelHong expects the name
            // with its extension already on.
            if (File.Exists(Directory.GetCurrentDirectory() + "/宏/" + path + ".HONG"))
                return true;
            return false;
        }

        public static void AddNewHong(Hong hong)
        {
            try
            {
                // Creating the folder when it is absent lets the first save succeed.
                if (!Directory.Exists(Directory.GetCurrentDirectory() + "/宏/"))
                {
                    Directory.CreateDirectory(Directory.GetCurrentDirectory() + "/宏/");
                }
                // FileMode.Create overwrites any existing file, so saving a Hong whose Name is
                // already in use replaces that file.
                using (FileStream fs = new FileStream(Directory.GetCurrentDirectory() + "/宏/" + hong.Name + ".HONG",
                    FileMode.Create, FileAccess.Write))
                {
                    BinaryFormatter formatter = new BinaryFormatter();

                    formatter.Serialize(fs, hong);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogs.appendLogs("ClassNoManager", ex.Message, "AddNewHong(Hong hong)");
            }
        }

        public static string[] GetHongList()
        {
            // When the folder does not exist the method returns null, not an empty array.
            string[] files = null;
            if (Directory.Exists(Directory.GetCurrentDirectory() + "/宏/"))
            {
                files = Directory.GetFiles(Directory.GetCurrentDirectory() + "/宏/");
                // The directory string ends in "/", so the last "/" sits just before the file
                // name: ".../宏/a.HONG" becomes "a.HONG".
                for (int i = 0; i < files.Length; i++)
                    files[i] = files[i].Substring(files[i].LastIndexOf("/")+1);
            }
            return files;
        }

        public static void DelHong(string path)
        {
            try
            {
                // The argument must include the extension, as in the names GetHongList returns.
                File.Delete(Directory.GetCurrentDirectory() + "/宏/" + path);
            }
            catch (Exception ex)
            {
                ExceptionLogs.appendLogs("ClassNoManager", ex.Message, "delHong(string path)");
            }
        }
    }
}
