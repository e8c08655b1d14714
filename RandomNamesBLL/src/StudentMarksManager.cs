/*
 * Looks up a student's marks and returns a new default StuMarks when none is found, so callers
 * never receive null.
 */
using RandomNamesDAL;
using RandomNamesModel;

namespace RandomNamesBLL
{
    public class StudentMarksManager
    {
        public static StuMarks GetStuMarksByStuNo(string stuno)
        {
            StuMarks result = StudentMarksService.GetStuMarksByStuNo(stuno);
            if(result == null)
                result = new StuMarks();
            return result;
        }
    }
}
