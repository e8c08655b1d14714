/*
 * Checks AjaxFrame's dispatch and its JSON helper without a database. ExecuteRedirect finds a
 * method on the page by its AjaxMethod name and leaves the result in AjaxAction.ResponseText, and
 * JavascriptSer turns a student list into JSON and back. The assembly attribute runs every test in
 * the assembly one at a time. The database tests empty shared tables and HongTests changes the
 * process's current directory, so tests running concurrently would disturb each other.
 */
using System.Collections.Generic;
using System.Threading;
using AjaxFrame;
using RandomNamesModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RandomNames.Tests
{
    public class Page
    {
        /// <summary>
        /// The padded name still matches "Hello", and " Count" matches "Count", so names are
        /// compared after trimming.
        /// </summary>
        [AjaxMethod(MethodName = " Hello ")]
        public string Hello(string name)
        {
            return "Hello " + name;
        }

        [AjaxMethod(MethodName = "Count")]
        public int Count()
        {
            return 2;
        }

        [AjaxMethod(MethodName = "Clear")]
        public void Clear()
        {
        }
    }

    public class AjaxFrameTests
    {
        [Fact]
        public void ExecuteRedirectRunsTheTaggedMethodByTrimmedName()
        {
            AjaxAction.ExecuteRedirect(new Page(), "Hello", "Li");
            Assert.Equal("Hello Li", AjaxAction.ResponseText);
            AjaxAction.ExecuteRedirect(new Page(), " Count");
            Assert.Equal("2", AjaxAction.ResponseText);
            // An unknown name leaves the previous result, "2", in place.
            AjaxAction.ExecuteRedirect(new Page(), "Missing");
            Assert.Equal("2", AjaxAction.ResponseText);
            // A void method gives an empty response.
            AjaxAction.ExecuteRedirect(new Page(), "Clear");
            Assert.Equal("", AjaxAction.ResponseText);

            AjaxAction.ExecuteRedirect(new Page(), "Hello", "Li");
            // The other thread's call doesn't overwrite this thread's ResponseText, so the result
            // is held per thread.
            Thread other = new Thread(() => AjaxAction.ExecuteRedirect(new Page(), "Hello", "Wang"));
            other.Start();
            other.Join();
            Assert.Equal("Hello Li", AjaxAction.ResponseText);
        }

        [Fact]
        public void JavascriptSerRoundTripsAStudentList()
        {
            List<StudentInfo> list = new List<StudentInfo>();
            list.Add(new StudentInfo { StuNo = "001", StuName = "张三", Sex = "男", ClassNo = new ClassNo { ClassID = 3, ClassName = "一班" } });
            list.Add(new StudentInfo { StuNo = "002", StuName = "李四", Sex = "女" });

            List<StudentInfo> back = JavascriptSer.DeSerializer<List<StudentInfo>>(JavascriptSer.Serializer(list));

            Assert.Equal(2, back.Count);
            Assert.Equal(new[] { "001", "张三", "男", "一班" }, new[] { back[0].StuNo, back[0].StuName, back[0].Sex, back[0].ClassNo.ClassName });
            Assert.Equal(3, back[0].ClassNo.ClassID);
            Assert.Equal("李四", back[1].StuName);
            // A student saved without a class comes back with ClassNo still null.
            Assert.Null(back[1].ClassNo);
        }
    }
}
