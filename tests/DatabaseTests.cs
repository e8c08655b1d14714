/*
 * Exercises the managers and DBHelp against a real database reached through the SqlClient stub.
 * DatabaseTest empties the tables before each test, and its helpers add classes, students and mark
 * rows, asserting that one row was affected each time. ClassTests, StudentTests and MarksTests
 * check the stored rows through the manager calls, and ExcelTests check the text that the Excel
 * stub writes. xUnit builds a new test class instance for each test, so this clean-up runs before
 * every one.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using RandomNamesBLL;
using RandomNamesDAL;
using RandomNamesModel;
using Xunit;

namespace RandomNames.Tests
{
    /// <summary>
    /// Runs against the database that stubs/start-db.sh starts; each test begins with empty tables.
    /// </summary>
    public abstract class DatabaseTest
    {
        protected DatabaseTest()
        {
            // One command holds three statements: marks first, then students, then classes, so no
            // remaining row points at a deleted one.
            DBHelp.ExecuteCommand("delete from stumarks; delete from stuinfo; delete from classno");
        }

        /// <summary>
        /// Asserts that AddClass reports one row, then looks the class up by name to learn its
        /// generated ClassID. Single also fails the test if that name is present twice.
        /// </summary>
        protected static ClassNo AddClass(string name)
        {
            Assert.Equal(1, ClassNoManager.AddClass(name));
            return ClassNoManager.GetClassNoList().Single(c => c.ClassName == name);
        }

        /// <summary>
        /// Returns the very object it stored, so tests can edit it and pass it on to UpdateStuInfo
        /// or to the Excel export.
        /// </summary>
        protected static StudentInfo AddStu(string stuno, string stuname, string sex, ClassNo classno)
        {
            StudentInfo stu = new StudentInfo { StuNo = stuno, StuName = stuname, Sex = sex, ClassNo = classno };
            Assert.Equal(1, StudentInfoManager.AddStu(stu));
            return stu;
        }

        protected static void AddMarks(string stuno, int a, int b, int c, int d)
        {
            // The insert names no columns, so the values go in by column order: the student
            // number, then the four counts. GetStuMarksByStuNo reads these back as OptionA to
            // OptionD.
            Assert.Equal(1, DBHelp.ExecuteCommand("insert into stumarks values(@stuno,@a,@b,@c,@d)", new SqlParameter("@stuno", stuno),
                new SqlParameter("@a", a), new SqlParameter("@b", b), new SqlParameter("@c", c), new SqlParameter("@d", d)));
        }
    }

    public class ClassTests : DatabaseTest
    {
        [Fact]
        public void AddClassListsItWithItsNumberAndRefusesAnEmptyName()
        {
            ClassNo one = AddClass("一班");
            Assert.True(one.ClassID > 0);
            // An empty name is refused with 0 and adds no row, so the list still holds only the
            // one class.
            Assert.Equal(0, ClassNoManager.AddClass(""));
            Assert.Single(ClassNoManager.GetClassNoList());
        }

        [Fact]
        public void UpdateClassRenamesIt()
        {
            ClassNo one = AddClass("一班");
            one.ClassName = "二班";
            // The row is found by ClassID, and only the name has changed.
            Assert.Equal(1, ClassNoManager.UpdateClass(one));
            Assert.Equal("二班", ClassNoManager.GetClassNoList().Single(c => c.ClassID == one.ClassID).ClassName);
        }

        [Fact]
        public void GetStuCountCountsTheClassStudents()
        {
            ClassNo one = AddClass("一班"), two = AddClass("二班");
            AddStu("001", "张三", "男", one);
            AddStu("002", "李四", "女", one);
            AddStu("003", "王五", "男", two);
            // Only class one's two students are counted; the student in class two is not.
            Assert.Equal(2, ClassNoManager.GetStuCount(one.ClassID));
        }

        [Fact]
        public void DelClassRemovesTheClassAndItsStudents()
        {
            ClassNo one = AddClass("一班"), two = AddClass("二班");
            AddStu("001", "张三", "男", one);
            AddStu("002", "李四", "女", two);
            // Deleting class one also removes its student 001, leaving class two and student 002.
            Assert.Equal(1, ClassNoManager.DelClass(one.ClassID));
            Assert.Equal(new[] { "二班" }, ClassNoManager.GetClassNoList().Select(c => c.ClassName));
            Assert.Equal(new[] { "002" }, StudentInfoManager.GetStudentInfoList().Select(s => s.StuNo));
        }
    }

    public class StudentTests : DatabaseTest
    {
        [Fact]
        public void AddStuStoresANewNumberWithItsClass()
        {
            ClassNo one = AddClass("一班");
            // IsNewStu stays true until the number is stored, and turns false afterwards.
            Assert.True(StudentInfoManager.IsNewStu("001"));
            AddStu("001", "张三", "男", one);
            Assert.False(StudentInfoManager.IsNewStu("001"));
            // The looked-up student carries its class's name as well as its ID.
            Assert.Equal("一班", StudentInfoManager.GetStudentInfoByStuNo("001").ClassNo.ClassName);
        }

        [Fact]
        public void StudentsAreListedAndLookedUp()
        {
            ClassNo one = AddClass("一班"), two = AddClass("二班");
            AddStu("001", "张三", "男", one);
            AddStu("002", "李四", "女", two);

            // The list order isn't relied on, so the numbers are sorted before comparing.
            Assert.Equal(new[] { "001", "002" }, StudentInfoManager.GetStudentInfoList().Select(s => s.StuNo).OrderBy(s => s));
            StudentInfo stu = StudentInfoManager.GetStudentInfoByStuNo("002");
            Assert.Equal(new[] { "李四", "女", "二班" }, new[] { stu.StuName, stu.Sex, stu.ClassNo.ClassName });
            // An unknown number gives null, while an unknown class ID gives an empty list.
            Assert.Null(StudentInfoManager.GetStudentInfoByStuNo("009"));
            Assert.Equal(new[] { "001" }, StudentInfoManager.GetStuListByClassId(one.ClassID).Select(s => s.StuNo));
            Assert.Empty(StudentInfoManager.GetStuListByClassId(-1));
        }

        [Fact]
        public void GetStuInfoByConditionMatchesTheColumnOrTakesAll()
        {
            ClassNo one = AddClass("一班");
            AddStu("001", "张三", "男", one);
            AddStu("002", "李四", "女", one);
            AddStu("003", "张小明", "男", one);

            // The stuname column is matched against the text, giving 001 and 003 but not 002. An
            // empty column name ignores the text and returns all three, and no match gives null
            // rather than an empty list.
            Assert.Equal(new[] { "001", "003" }, StudentInfoManager.GetStuInfoByCondition("stuname", "张").Select(s => s.StuNo).OrderBy(s => s));
            Assert.Equal(3, StudentInfoManager.GetStuInfoByCondition("", "张").Count);
            Assert.Null(StudentInfoManager.GetStuInfoByCondition("stuname", "赵"));
        }

        [Fact]
        public void UpdateStuInfoChangesAllButTheNumber()
        {
            ClassNo one = AddClass("一班"), two = AddClass("二班");
            StudentInfo stu = AddStu("001", "张三", "男", one);
            stu.StuName = "张珊";
            stu.Sex = "女";
            stu.ClassNo = two;
            // The row is found by number, and name, sex and class are rewritten; reading it back
            // shows all three changes.
            Assert.Equal(1, StudentInfoManager.UpdateStuInfo(stu));

            stu = StudentInfoManager.GetStudentInfoByStuNo("001");
            Assert.Equal(new[] { "张珊", "女", "二班" }, new[] { stu.StuName, stu.Sex, stu.ClassNo.ClassName });
        }

        [Fact]
        public void DelStuRemovesTheStudentAndItsMarks()
        {
            AddStu("001", "张三", "男", AddClass("一班"));
            AddMarks("001", 3, 1, 0, 2);
            // Deleting the student also removes its mark row, so the marks table ends up empty.
            Assert.Equal(1, StudentInfoManager.DelStu("001"));
            Assert.Null(StudentInfoManager.GetStudentInfoByStuNo("001"));
            // PostgreSQL returns count(*) as a bigint, which arrives as a long, hence 0L.
            Assert.Equal(0L, DBHelp.GetScalar("select count(*) from stumarks"));
        }
    }

    public class MarksTests : DatabaseTest
    {
        [Fact]
        public void GetStuMarksByStuNoReadsTheCountsOrZeros()
        {
            ClassNo one = AddClass("一班");
            AddStu("001", "张三", "男", one);
            AddStu("002", "李四", "女", one);
            AddMarks("001", 3, 1, 0, 2);

            StuMarks marks = StudentMarksManager.GetStuMarksByStuNo("001");
            Assert.Equal(new[] { 3, 1, 0, 2 }, new[] { marks.OptionA, marks.OptionB, marks.OptionC, marks.OptionD });
            // The marks' StuNo is a full StudentInfo with the student's name filled in.
            Assert.Equal("张三", marks.StuNo.StuName);
            // Student 002 has no marks row, yet gets an object with four zero counts rather than
            // null.
            marks = StudentMarksManager.GetStuMarksByStuNo("002");
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { marks.OptionA, marks.OptionB, marks.OptionC, marks.OptionD });
        }

        [Fact]
        public void DBHelpFillsADataSetReadsRowsAndThrowsSqlException()
        {
            AddStu("001", "张三", "男", AddClass("一班"));
            AddStu("002", "李四", "女", AddClass("二班"));

            var set = DBHelp.GetDataSet("select stuname from stuinfo where sex=@sex", new SqlParameter("@sex", "女"));
            Assert.Equal(1, set.Tables["Table"].Rows.Count);
            Assert.Equal("李四", set.Tables["Table"].Rows[0]["stuname"]);
            using (var reader = DBHelp.GetReader("select stuno from stuinfo order by stuno"))
            {
                Assert.True(reader.Read());
                Assert.Equal("001", reader["stuno"]);
            }
            // A query on a missing table fails as SqlException, which the stub raises in place of
            // the Npgsql error.
            Assert.Throws<SqlException>(() => DBHelp.GetReader("select * from nosuchtable"));
        }
    }

    public class ExcelTests : DatabaseTest, IDisposable
    {
        /// <summary>
        /// A new temporary file for each test, deleted in Dispose.
        /// </summary>
        private readonly string file = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void StudentInfoToExcelWritesASheetPerKeyWithClassAndCounts()
        {
            ClassNo one = AddClass("一班"), two = AddClass("二班");
            // The marks for 001 go in before student 001 is added, and the insert still affects
            // one row.
            AddMarks("001", 3, 1, 0, 2);
            Dictionary<string, IList<StudentInfo>> list = new Dictionary<string, IList<StudentInfo>>();
            list["一班"] = new List<StudentInfo> { AddStu("001", "张三", "男", one) };
            list["二班"] = new List<StudentInfo> { AddStu("002", "李四", "女", two) };

            Assert.True(ExcelManager.StudentInfoToExcel(file, list));

            string header = "学号\t学员姓名\t性别\t班级名称\tA等级次数\tB等级次数\tC等级次数\tD等级次数";
            // Each dictionary key becomes a sheet name, followed by the header and one row per
            // student with the class name and mark counts; 002 has no marks, so it shows zeros.
            // The stub's third default sheet is left unused, so only its name line appears.
            Assert.Equal(new[] { "一班", header, "001\t张三\t男\t一班\t3\t1\t0\t2", "二班", header, "002\t李四\t女\t二班\t0\t0\t0\t0", "Sheet3" },
                File.ReadAllLines(file));
            // A path beneath a file can't be created, and the export reports false rather than
            // throwing.
            Assert.False(ExcelManager.StudentInfoToExcel(Path.Combine(file, "x.xls"), list));
        }

        [Fact]
        public void StudentMarksToExcelWritesTheStudentNumbers()
        {
            AddStu("001", "张三", "男", AddClass("一班"));
            AddMarks("001", 3, 1, 0, 2);
            IList<StuMarks> marks = new List<StuMarks> { StudentMarksManager.GetStuMarksByStuNo("001") };
            Dictionary<string, IList<StuMarks>> list = new Dictionary<string, IList<StuMarks>>();
            foreach (string key in new[] { "甲", "乙", "丙", "丁" })
                list[key] = marks;

            Assert.True(ExcelManager.StudentMarksToExcel(file, list));

            string[] lines = File.ReadAllLines(file);
            // Four sheets of three lines each. The stub opens with three sheets, so a fourth is
            // added for the fourth key.
            Assert.Equal(12, lines.Length);
            // This layout has only the student number and the four counts, with no name or class.
            Assert.Equal(new[] { "甲", "学号\tA等级次数\tB等级次数\tC等级次数\tD等级次数", "001\t3\t1\t0\t2" }, lines.Take(3));
            Assert.Equal(new[] { "甲", "乙", "丙", "丁" }, new[] { lines[0], lines[3], lines[6], lines[9] });
        }
    }
}
