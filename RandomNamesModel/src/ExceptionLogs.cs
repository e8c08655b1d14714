using System;
using System.Linq;
using System.IO;

namespace RandomNamesModel
{
    /// <summary>
    /// 说明：
    /// 功能：记录日志
    /// </summary>
    public class ExceptionLogs
    {
        /// <summary>
        /// 追加日志信息
        /// </summary>
        public static void appendLogs(string ClassName, string ExceptionMessage, string MethodName)
        {
            // Any failure while opening or writing the log is caught and only echoed to the
            // console, so a logging call never throws back into the caller.
            try
            {
                // Each call reopens the file in append mode, so entries pile up across runs and
                // nothing is ever truncated. The file sits in the user's own data folder, which a
                // user without administrator rights can write.
                FileStream fs = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RandomNames.log"), FileMode.Append, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine(DateTime.Now + "  " + ClassName + "中的" + MethodName + "方法  " + ExceptionMessage);
                sw.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
