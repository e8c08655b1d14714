/*
 * Turns student data into DataTables, one per dictionary key, and hands them to
 * ExcelService.CreateExcel together with the keys as table names, returning its result.
 * StudentMarksToExcel writes the student number and the four option counts taken directly from
 * each StuMarks. StudentInfoToExcel writes number, name, sex and class name, then queries
 * StudentMarksService separately for each student's counts. Both methods fill the name list and
 * the table list in the same loop, so the i-th name belongs to the i-th table.
 */
using System.Collections.Generic;
using RandomNamesDAL;
using System.Data;
using RandomNamesModel;

namespace RandomNamesBLL
{
    public class ExcelManager
    {
        public static bool StudentMarksToExcel(string FileName, Dictionary<string, IList<StuMarks>> list)
        {
            List<DataTable> dataTableList = new List<DataTable>();
            List<string> tableNameList = new List<string>();
            // Each key yields exactly one table, and the name and table lists are appended in the
            // same pass, keeping them aligned by index.
            foreach (string key in list.Keys)
            {
                tableNameList.Add(key);
                DataTable viewDataTable = new DataTable();
                // A DataColumn built from a name alone has type string, so the integer counts
                // assigned below are stored in their string form.
                DataColumn stuNoColumn = new DataColumn("学号");
                DataColumn optionAColumn = new DataColumn("A等级次数");
                DataColumn optionBColumn = new DataColumn("B等级次数");
                DataColumn optionCColumn = new DataColumn("C等级次数");
                DataColumn optionDColumn = new DataColumn("D等级次数");

                viewDataTable.Columns.Add(stuNoColumn);
                viewDataTable.Columns.Add(optionAColumn);
                viewDataTable.Columns.Add(optionBColumn);
                viewDataTable.Columns.Add(optionCColumn);
                viewDataTable.Columns.Add(optionDColumn);
                // Cells are set by position, so the assignments must follow the column order added
                // above: number first, then the A to D counts.
                for (int i = 0; i < list[key].Count; i++)
                {
                    DataRow viewDR = viewDataTable.NewRow();
                    // The StuNo property here holds a StudentInfo; its own StuNo string is what
                    // goes into the cell.
                    viewDR[0] = list[key][i].StuNo.StuNo;
                    viewDR[1] = list[key][i].OptionA;
                    viewDR[2] = list[key][i].OptionB;
                    viewDR[3] = list[key][i].OptionC;
                    viewDR[4] = list[key][i].OptionD;
                    viewDataTable.Rows.Add(viewDR);
                }
                dataTableList.Add(viewDataTable);
            }
            // An empty dictionary sends two empty lists, and the method returns whatever
            // CreateExcel reports.
            return ExcelService.CreateExcel(FileName, tableNameList, dataTableList);
        }

        public static bool StudentInfoToExcel(string FileName, Dictionary<string, IList<StudentInfo>> list)
        {
            List<DataTable> dataTableList = new List<DataTable>();
            List<string> tableNameList = new List<string>();
            foreach (string key in list.Keys)
            {
                tableNameList.Add(key);
                DataTable viewDataTable = new DataTable();
                DataColumn stuNoColumn = new DataColumn("学号");
                DataColumn stuNameColumn = new DataColumn("学员姓名");
                DataColumn sexColumn = new DataColumn("性别");
                DataColumn classNameColumn = new DataColumn("班级名称");
                DataColumn optionAColumn = new DataColumn("A等级次数");
                DataColumn optionBColumn = new DataColumn("B等级次数");
                DataColumn optionCColumn = new DataColumn("C等级次数");
                DataColumn optionDColumn = new DataColumn("D等级次数");

                viewDataTable.Columns.Add(stuNoColumn);
                viewDataTable.Columns.Add(stuNameColumn);
                viewDataTable.Columns.Add(sexColumn);
                viewDataTable.Columns.Add(classNameColumn);
                viewDataTable.Columns.Add(optionAColumn);
                viewDataTable.Columns.Add(optionBColumn);
                viewDataTable.Columns.Add(optionCColumn);
                viewDataTable.Columns.Add(optionDColumn);
                // Cell positions 0 to 7 match the eight columns in the order they were added
                // above.
                for (int i = 0; i < list[key].Count; i++)
                {
                    DataRow viewDR = viewDataTable.NewRow();
                    viewDR[0] = list[key][i].StuNo;
                    viewDR[1] = list[key][i].StuName;
                    viewDR[2] = list[key][i].Sex;
                    viewDR[3] = list[key][i].ClassNo.ClassName;
                    // One marks lookup is made per row, using the student number just written to
                    // the cell.
                    StuMarks marks = StudentMarksService.GetStuMarksByStuNo(list[key][i].StuNo);
                    // Students with no marks record get "0" in all four count columns, so the
                    // sheet shows zeros rather than empty cells.
                    if (marks != null)
                    {
                        viewDR[4] = marks.OptionA.ToString();
                        viewDR[5] = marks.OptionB.ToString();
                        viewDR[6] = marks.OptionC.ToString();
                        viewDR[7] = marks.OptionD.ToString();
                    }
                    else
                    {
                        viewDR[4] = "0";
                        viewDR[5] = "0";
                        viewDR[6] = "0";
                        viewDR[7] = "0";
                    }
                    viewDataTable.Rows.Add(viewDR);
                }
                dataTableList.Add(viewDataTable);
            }
            return ExcelService.CreateExcel(FileName, tableNameList, dataTableList);
        }
    }
}
