/*
 * Writes a list of DataTables into a new Excel workbook through Office COM interop, one worksheet
 * per title, with column names in row 1 and data from row 2 down. It starts an Excel application
 * and adds sheets so the workbook has enough of them. The code counts on a new workbook starting
 * with three sheets, and adds DataTableList.Count - 3 more when there are over three tables. It
 * then fills each sheet cell by cell, saves the workbook to FileName and quits Excel. Any
 * exception is logged and turns into a false return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using RandomNamesModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace RandomNamesDAL
{
    public class ExcelService
    {
        /// <summary>
        /// 生成Excel文件
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="Titles"></param>
        /// <param name="DataTableList"></param>
        public static bool CreateExcel(string FileName, List<string> Titles, List<DataTable> DataTableList)
        {
            try
            {
                Excel.Application xlApp = new Excel.ApplicationClass();
                Excel.Workbook xlBook = xlApp.Workbooks.Add(System.Reflection.Missing.Value);
                // For example, 5 tables add 5 - 3 = 2 sheets, for 5 in all, while 3 or fewer
                // tables add none.
                if (3 < DataTableList.Count)
                {
                    for (int i = 0; i < DataTableList.Count - 3; i++)
                    {
                        xlBook.Worksheets.Add(System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    }

                }

                // Titles, DataTableList and the sheets are all indexed by the same j, so
                // Titles.Count must not exceed DataTableList.Count or the number of sheets.
                for (int j = 0; j < Titles.Count; j++)
                {
                    
                    // Excel sheet indexes start at 1, hence j + 1.
                    Excel.Worksheet xlSheet = (Excel.Worksheet)xlBook.Sheets[j + 1];
                    xlSheet.Name = Titles[j].Trim();

                    // Excel cells are 1-based, so header cell i in row 1 takes the name of
                    // DataTable column i - 1.
                    for (int i = 1; i <= DataTableList[j].Columns.Count; i++)
                    {
                        //创造列
                        xlSheet.Cells[1, i] = DataTableList[j].Columns[i - 1].ColumnName;
                    }

                    //创造行
                    for (int i = 0; i < DataTableList[j].Rows.Count; i++)
                    {
                        for (int d = 0; d < DataTableList[j].Columns.Count; d++)
                        {
                            // Data row i goes to sheet row i + 2, just below the header. For
                            // example, the first DataTable row (i = 0) lands in row 2, starting at
                            // column 1.
                            xlSheet.Cells[i + 2, d + 1] = DataTableList[j].Rows[i][d];

                        }
                    }
                }
                  
                
                // Missing.Value leaves each optional SaveAs argument at Excel's default, so only
                // the file name and access mode are set here.
                xlBook.SaveAs(FileName,
                                          System.Reflection.Missing.Value,
                                          System.Reflection.Missing.Value,
                                          System.Reflection.Missing.Value,
                                          System.Reflection.Missing.Value,
                                          System.Reflection.Missing.Value,
                                          Excel.XlSaveAsAccessMode.xlNoChange,
                                          System.Reflection.Missing.Value,
                                          System.Reflection.Missing.Value,
                                          System.Reflection.Missing.Value,
                                          System.Reflection.Missing.Value,
                                          System.Reflection.Missing.Value);
                
                xlBook = null;
                xlApp.Quit();
                xlApp = null;
                return true;
            }
            catch (System.Exception ex)
            {
                ExceptionLogs.appendLogs("RandomNamesDAL.ExcelService", ex.Message, "CreateExcel(string sql, params SqlParameter[] sqlparams)");
                return false;
            }
        }
    }
}
