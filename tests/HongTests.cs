/*
 * Checks saving, listing, reading and deleting a named Hong group of student numbers. The group
 * files are written relative to the current directory, so each test gets its own temporary one.
 * The constructor saves the group 早读 with three numbers. Dispose restores the old directory before
 * deleting the temporary one, which is still current until then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RandomNamesBLL;
using RandomNamesModel;
using Xunit;

namespace RandomNames.Tests
{
    /// <summary>
    /// 宏 files live under the current directory, so each test runs in a new temporary one.
    /// </summary>
    public class HongTests : IDisposable
    {
        private readonly string oldDirectory = Directory.GetCurrentDirectory();
        private readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public HongTests()
        {
            Directory.CreateDirectory(directory);
            Directory.SetCurrentDirectory(directory);
            Hong hong = new Hong();
            hong.Name = "早读";
            hong.StuNoList = new List<string> { "001", "002", "003" };
            ClassNoManager.AddNewHong(hong);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldDirectory);
            Directory.Delete(directory, true);
        }

        [Fact]
        public void SavedGroupIsListedCheckedAndDeleted()
        {
            // The group is stored as 宏/早读.HONG. IsExist takes the bare name, while GetHongList and
            // DelHong use the file name with its extension.
            Assert.True(File.Exists(Path.Combine(directory, "宏", "早读.HONG")));
            Assert.True(ClassNoManager.IsExist("早读"));
            Assert.False(ClassNoManager.IsExist("晚读"));
            Assert.Equal(new[] { "早读.HONG" }, ClassNoManager.GetHongList());

            ClassNoManager.DelHong("早读.HONG");

            Assert.False(ClassNoManager.IsExist("早读"));
            Assert.Empty(ClassNoManager.GetHongList());
        }

        [Fact]
        public void GroupIsReadBackAndAStudentTakenOut()
        {
            // GetStuListByClassId also accepts a Hong file name and returns the saved numbers in
            // their saved order.
            Assert.Equal(new[] { "001", "002", "003" }, StudentInfoManager.GetStuListByClassId("早读.HONG"));

            StudentInfoManager.DelStuFromList("002", "早读.HONG");

            Assert.Equal(new[] { "001", "003" }, StudentInfoManager.GetStuListByClassId("早读.HONG"));

            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RandomNames.log");
            // An unknown group gives an empty list and appends a line naming getStuListByClassId
            // to RandomNames.log in the local application data folder.
            Assert.Empty(StudentInfoManager.GetStuListByClassId("晚读.HONG"));
            Assert.Contains("getStuListByClassId", File.ReadAllLines(log).Last());
        }
    }
}
