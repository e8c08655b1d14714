/*
 * Converts objects to and from JSON text with JavaScriptSerializer, creating a new serializer on
 * each call so no instance is shared between calls.
 */
using System.Web.Script.Serialization;

namespace AjaxFrame
{
    /// <summary>
    /// JavaScript序列化及反序列化
    /// </summary>
    public class JavascriptSer
    {
        public JavascriptSer()
        {}

        public static string Serializer(object obj)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // Default serializer settings apply, including its default maximum JSON length.
            return serializer.Serialize(obj);
        }

        /// <summary>
        /// JavaScript反序列化
        /// </summary>
        /// <param name="str">反序列化字符串</param>
        public static T DeSerializer<T>(string str)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            return serializer.Deserialize<T>(str);
        }
    }
}
