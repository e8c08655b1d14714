/*
 * Calls a public method of any object by the name in its AjaxMethod attribute instead of its real
 * name, using reflection. It keeps the return value as text in ResponseText, which the caller
 * reads on the same thread after ExecuteRedirect returns.
 */
using System;
using System.Reflection;

namespace AjaxFrame
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class AjaxMethod : Attribute
    {
        private string methodName;
        public string MethodName{
            get{return methodName;}
            set{ methodName = value;}
        }
    }

    public class AjaxAction
    {
        /// <summary>
        /// One slot per thread, so each request reads the last result written on its own thread.
        /// </summary>
        [ThreadStatic]
        public static string ResponseText;
        /// <summary>
        /// 执行AJAX请求方法
        /// </summary>
        /// <param name="obj">实体类</param>
        /// <param name="methodName">执行的方法</param>
        /// <param name="objs">传入的参数</param>
        public static void ExecuteRedirect<T>(T obj, string methodName, params object[] objs)
        {
            // 获取传入对象的类型信息
            Type type = obj.GetType();
            // 通过类型信息获取方法(只能获取public类型的方法）
            MethodInfo[] methodInfo = type.GetMethods();

            foreach(MethodInfo m in methodInfo)
            {
                // 通过自定义属性的信息，确定需要执行的方法
                AjaxMethod[] atts = (AjaxMethod[])m.GetCustomAttributes(typeof(AjaxMethod), true);
                if(atts != null && atts.Length >0)
                {
                    // Both names are trimmed, so " Save " matches "Save". If objs is empty or its
                    // first item is null, the method runs with no arguments. A null or void result
                    // becomes an empty string.
                    if (atts[0].MethodName.Trim() == methodName.Trim())
                    {
                        // 执行方法
                        if(objs!=null && objs.Length>0 && objs[0]!=null)
                            ResponseText = Convert.ToString(m.Invoke(obj, objs));
                        else
                            ResponseText = Convert.ToString(m.Invoke(obj, null));
                        // Only the first match runs; with no match ResponseText keeps its earlier
                        // value on this thread.
                        break;
                    }
                }
            }
        }
    }
}
