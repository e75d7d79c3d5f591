/*
 * Keeps three settings tables in memory as DataTables and moves them to and from CSV files in a
 * Data folder under the user's Documents folder; the tables hold judgement limits, oven zones and
 * a single reflow record. Read must run first: it sets mDbFolder, creates the folder and loads
 * each table, writing a default file and reading again when a file is missing, empty or
 * unreadable. Callers then read and change cells by row index through the get and set methods,
 * IsJudgement checks a measured value against one row's limit, and SaveDB rewrites all three
 * files. A second format holds a title line, a header and data lines per table; the
 * save...TblToFile methods append it to one file, and the read...TblToFile methods read it back
 * into rows that already exist.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;

using Microsoft.VisualBasic.FileIO;
using System.Collections;
using System.Windows.Forms;

namespace DS10
{
    public class AnalyzeFileIO
    {
        private readonly string DATA_FOLDER = "Data";
        /// <summary>
        /// Each table takes its columns from its file's header line, and every access goes through
        /// the column positions in the matching enum below, never through column names, so the
        /// file's column order must follow the enum.
        /// </summary>
        private DataTable mAnalyzeTbl = new DataTable();
        private DataTable mOvenTbl = new DataTable();
        private DataTable mReflowTbl = new DataTable();

        /// <summary>
        /// Null until Read sets it; ReadOven, ReadReflow and SaveDB all build paths from it, so
        /// Read has to run before any of them.
        /// </summary>
        private string mDbFolder;

        public AnalyzeFileIO()
        {
            mDbFolder = null;
        }

        /// <summary>
        /// Column positions of the analyze table in file order; Size is the field count a line must
        /// reach before SetAnalyzeTblToFile copies it.
        /// </summary>
        enum ANALYZE_SET_TBL_POS
        {
            ID = 0,
            Title,
            Value,
            Range,
            RangeType,
            Unit,

            Size
        };

        /// <summary>
        /// Column positions of the oven table; Size (5) is the minimum field count checked by
        /// SetOvenTblToFile.
        /// </summary>
        enum OVEN_SET_TBL_POS
        {
            ID = 0,
            ZoneNumber,
            Temperature,
            Length,
            Type,

            Size
        };

        /// <summary>
        /// Column positions of the single reflow row; Size (7) is the minimum field count checked
        /// by SetReflowTblToFile.
        /// </summary>
        enum REFLOW_SET_TBL_POS
        {
            Date = 0,
            Name,
            MachineName,
            ConveyorSpeed,
            O2_Conc,
            FullLength,
            PreheatNumber,

            Size
        };

        /// <summary>
        /// Used as the CSV parser's delimiter and to join fields in the save methods; the
        /// Set...TblToFile methods split on a literal comma instead.
        /// </summary>
        private const string SEPARATOR = ",";

        private const string ANALYZE_SET_TBL = "Analyze_SetTbl.csv";
        private const string ANALYZE_TBL_HEADER = "ID,Title,Value,Range,RangeType,Unit";
        
        private const string OVEN_SET_TBL = "Oven_SetTbl.csv";
        /// <summary>
        /// Columns are found by position, so the spaces after some commas change only the column
        /// names, not which cell is read.
        /// </summary>
        private const string OVEN_SET_TBL_HEADER = "ID, ZoneNumber,Temperature, Length, Type";

        private const string REFLOW_SET_TBL = "Reflow_SetTbl2.csv";
        private const string REFLOW_SET_TBL_HEADER = "Date,Name,MachineName,ConveyorSpeed,O2_Conc,FullLength,PreheatNumber";

        /// <summary>
        /// Compares a value with the limit in analyze row index, which must exist. The row's range
        /// type picks the test: plus-minus uses Value and Range, max and min use Value alone, and
        /// any other type passes. Example: Value 230.0, Range 5.0 and the plus-minus type accept
        /// 225.0 to 235.0 inclusive and reject 235.1.
        /// </summary>
        public bool IsJudgement(int index, string value)
        {
            DataRow row = mAnalyzeTbl.Rows[index];

            double v = DS10Constants.getStringToDouble(value);
            // The limits are kept as text in the cells and parsed on every call, so a change made
            // through the setters applies to the next check.
            double judge = DS10Constants.getStringToDouble(row[(int)ANALYZE_SET_TBL_POS.Value].ToString());
            double range = DS10Constants.getStringToDouble(row[(int)ANALYZE_SET_TBL_POS.Range].ToString());
            int type = DS10Constants.getStringToInt(row[(int)ANALYZE_SET_TBL_POS.RangeType].ToString());

            bool judgement = true;
            if (DS10Constants.RANGE_TYPE_PM == type)
            {
                judgement = IsPlusMinusJudgement(judge, v, range);
                    
            }
            else if (DS10Constants.RANGE_TYPE_MAX == type)
            {
                judgement = IsMaxJudgement(judge, v);
            }
            else if (DS10Constants.RANGE_TYPE_MIN == type)
            {
                judgement = IsMinJudgement(judge, v);
            }

            return judgement;
        }

        /// <summary>
        /// Both bounds are rounded to one decimal, so a bound such as 2.0 + 0.2 equals the value
        /// parsed from the text 2.2 whatever the last bits of the sum; both ends are inclusive.
        /// </summary>
        private bool IsPlusMinusJudgement(double judge, double value, double range)
        {
            double upper = Math.Round(judge + range, 1);
            double lower = Math.Round(judge - range, 1);

            if (lower <= value && value <= upper)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A value equal to max passes; only a larger one fails. IsMinJudgement mirrors this, so a
        /// value equal to min passes.
        /// </summary>
        private bool IsMaxJudgement(double max, double value)
        {
            if (value > max)
            {
                return false;
            }

            return true;
        }

        private bool IsMinJudgement(double min, double value)
        {
            if (value < min)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads all three tables. After a failed analyze read it writes the default file and reads
        /// again, without checking that second result. ReadReflow's result is not used either, so
        /// the returned value is ReadOven's alone.
        /// </summary>
        public bool Read()
        {
            mDbFolder = DATA_FOLDER;

            // The folder is created here so that the default files can be written into it;
            // ReadOven and ReadReflow only check for it and return false when it is missing.
            string folder_name = getDataFolderName(mDbFolder);
            if (Directory.Exists(folder_name) == false)
            {
                Directory.CreateDirectory(folder_name);
            }

            if (!ReadAnalyzeSetTbl(mDbFolder))
            {
                Console.WriteLine("Read PumpSetTbl Error.");
    
                    MakeDefaultDBFile_AnalyzeData(folder_name);
                    ReadAnalyzeSetTbl(mDbFolder);
            }

            ReadReflow();
            return ReadOven();
        }


        /// <summary>
        /// Overwrites each file with its table's column names as the header and then every row,
        /// unquoted. The order is analyze, reflow, oven, and it stops at the first false. An
        /// exception from a write is not caught here and leaves the later files unwritten.
        /// </summary>
        public bool SaveDB()
        {
            string folder_name = getDataFolderName(mDbFolder);

            string filePath = folder_name + ANALYZE_SET_TBL;
            if(SaveCSVtoTable(mAnalyzeTbl, filePath, SEPARATOR) == false)
            {
                return false;
            }

            filePath = folder_name + REFLOW_SET_TBL;
            if (SaveCSVtoTable(mReflowTbl, filePath, SEPARATOR) == false)
            {
                return false;
            }

            filePath = folder_name + OVEN_SET_TBL;
            if (SaveCSVtoTable(mOvenTbl, filePath, SEPARATOR) == false)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns true only when the file parsed into at least one column and holds at least one
        /// data row; on false the table is left empty with no columns.
        /// </summary>
        private bool ReadAnalyzeSetTbl(string dbFolder)
        {
            String filePath = getDataFolderName(dbFolder) + ANALYZE_SET_TBL;

            // An empty file, or a read that fails part way, still gives the table its header
            // columns, so the table is replaced rather than cleared. Otherwise the retry after
            // writing defaults would add the same column names again and fail.
            if (!readTbl(filePath, mAnalyzeTbl) || mAnalyzeTbl.Rows.Count == 0)
            {
                mAnalyzeTbl.Clear();
                mAnalyzeTbl.Dispose();
                mAnalyzeTbl = new DataTable();
                return false;
            }

            return true;
        }


        /// <summary>
        /// A missing file returns false with no message, so the callers fall back to defaults
        /// quietly. A read that throws shows a message box and also returns false; for an
        /// IOException the box shows the exception's type name.
        /// </summary>
        private bool readTbl(string fileName, DataTable dataTbl)
        {
            bool result = false;
            string error = "ReadCSVtoTable Error.";
            if (!File.Exists(fileName))
            {
                error = "Not find " + fileName;
                return result;
            }

            try
            {
                result = ReadCSVtoTable(dataTbl, fileName, SEPARATOR);
            }
            catch (IOException e)
            {
                error = string.Format("{0}", e.GetType().Name);
                MessageBox.Show(error);
            }
            catch
            {
                MessageBox.Show(error);
            }

            return result;
        }


        /// <summary>
        /// hasHeader true makes the first record the column names. With quote false, quote
        /// characters are ordinary text, so a quoted field that contains a comma is split at that
        /// comma. A file with only a header returns true with zero rows, and the callers' row check
        /// catches that case.
        /// </summary>
        private bool ReadCSVtoTable(DataTable dt, string fileName, string separator)
        {
            bool hasHeader = true;
            bool quote = false;

            ReadCSV(dt, hasHeader, fileName, separator, quote);

            if (dt.Columns.Count < 1)
            {
                return false;
            }

            return true;
        }


        private void MakeDefaultDBFile_AnalyzeData(string dbFolderName)
        {
            string filePath = dbFolderName + ANALYZE_SET_TBL;
            MakeAnalyzeSetTblDefaultData(filePath, ANALYZE_TBL_HEADER);
        }

        /// <summary>
        /// Overwrites the file with the header and five fixed rows, each with RangeType 0 and Unit
        /// 0. If the file cannot be opened it returns without writing anything, and the caller's
        /// second read then fails as well.
        /// </summary>
        private void MakeAnalyzeSetTblDefaultData(string fileName, string sHeader)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, Encoding.UTF8);
            }
            catch
            {
                if (sw != null)
                {
                    sw.Close();
                }
                return;
            }
            sw.WriteLine(sHeader);

            string data = "1,Preheat,160.0,5.0,0,0";
            sw.WriteLine(data);

            data = "2,Dip1Temp,230.0,5.0,0,0";
            sw.WriteLine(data);

            data = "3,Dip2Temp,230.0,5.0,0,0";
            sw.WriteLine(data);

            data = "4,Dip1Time,2.0,0.2,0,0";
            sw.WriteLine(data);

            data = "5,Dip2Time,2.0,0.2,0,0";
            sw.WriteLine(data);

            sw.Close();

        }


        /// <summary>
        /// Clears the list and fills it in row order, so list index i matches analyze row i; the
        /// other get...FromAnalyzeSetTbl methods follow the same pattern.
        /// </summary>
        public void getValueFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();
            foreach (DataRow d in mAnalyzeTbl.Rows)
            {
                arrayList.Add(d[(int)ANALYZE_SET_TBL_POS.Value].ToString());
            }
        }

        /// <summary>
        /// The type is compared as text with the plus-minus constant's string, so the cell must
        /// hold exactly that text, whereas IsJudgement parses it. Rows of other types add "-",
        /// which keeps one entry per row.
        /// </summary>
        public void getRangeFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();
            string plus_minus = DS10Constants.RANGE_TYPE_PM.ToString();
            foreach (DataRow d in mAnalyzeTbl.Rows)
            {
                if (plus_minus.Equals(d[(int)ANALYZE_SET_TBL_POS.RangeType].ToString()))
                {
                    arrayList.Add(d[(int)ANALYZE_SET_TBL_POS.Range].ToString());
                }
                else
                {
                    arrayList.Add("-");
                }
            }
        }

        /// <summary>
        /// Builds one display string per row. Plus-minus gives "lower - upper", so 230 and 5 give
        /// "225 - 235"; max and min put the type's resource label before the value. These bounds
        /// are not rounded as in IsPlusMinusJudgement. A row of any other type adds nothing, so the
        /// list can be shorter than the row count and its indexes then stop matching rows.
        /// </summary>
        public void getJudgementRangeFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();

            // The three lists stay aligned because each row adds exactly one entry to each of them
            // before the second pass parses them.
            ArrayList v = new ArrayList();
            ArrayList r = new ArrayList();
            ArrayList t = new ArrayList();

            foreach (DataRow d in mAnalyzeTbl.Rows)
            {
                v.Add(d[(int)ANALYZE_SET_TBL_POS.Value].ToString());
                r.Add(d[(int)ANALYZE_SET_TBL_POS.Range].ToString());
                t.Add(d[(int)ANALYZE_SET_TBL_POS.RangeType].ToString());
            }

            double val = 0;
            double range = 0;
            int type = 0;

            for (int i = 0; i < v.Count; ++i)
            {
                val = DS10Constants.getStringToDouble(v[i].ToString());
                range = DS10Constants.getStringToDouble(r[i].ToString());
                type = DS10Constants.getStringToInt(t[i].ToString());
                string str;
                if (DS10Constants.RANGE_TYPE_PM == type)
                {
                    str = string.Format("{0} - {1}", val - range, val + range);
                    arrayList.Add(str);
                }
                else if (DS10Constants.RANGE_TYPE_MAX == type)
                {
                    str = Properties.Resources.RANGE_TYPE_MAX_STR +
                                             string.Format("{0}", val);
                    arrayList.Add(str);
                }
                else if (DS10Constants.RANGE_TYPE_MIN == type)
                {
                    str = Properties.Resources.RANGE_TYPE_MIN_STR +
                                              string.Format("{0}", val);
                    arrayList.Add(str);
                }
            }
        }

        public void getTitleFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();
            foreach (DataRow d in mAnalyzeTbl.Rows)
            {
                arrayList.Add(d[(int)ANALYZE_SET_TBL_POS.Title].ToString());
            }
        }

        public void getRangeTypeFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();
            foreach (DataRow d in mAnalyzeTbl.Rows)
            {
                string rt = DS10Constants.GetRangeTypeStr(d[(int)ANALYZE_SET_TBL_POS.RangeType].ToString());
                arrayList.Add(rt);
            }
        }

        public void getUnitFromAnalyzeSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();
            foreach (DataRow d in mAnalyzeTbl.Rows)
            {
                arrayList.Add(d[(int)ANALYZE_SET_TBL_POS.Unit].ToString());
            }
        }

        /// <summary>
        /// Stores the text in the row's Value cell. AcceptChanges only marks the row unchanged;
        /// nothing reaches disk until SaveDB. The index must name an existing row, as in the two
        /// setters below.
        /// </summary>
        public void setValueFormAnalyzeSetTbl_WhereIndex(int index, string data)
        {
            mAnalyzeTbl.Rows[index][(int)ANALYZE_SET_TBL_POS.Value] = data;
            mAnalyzeTbl.AcceptChanges();
        }

        public void setRangeFormAnalyzeSetTbl_WhereIndex(int index, string data)
        {
            mAnalyzeTbl.Rows[index][(int)ANALYZE_SET_TBL_POS.Range] = data;
            mAnalyzeTbl.AcceptChanges();
        }

        /// <summary>
        /// The text is stored as given; IsJudgement parses it with getStringToInt, while
        /// getRangeFromAnalyzeSetTbl compares it as text.
        /// </summary>
        public void setRangeTypeFormAnalyzeSetTbl_WhereIndex(int index, string data)
        {
            mAnalyzeTbl.Rows[index][(int)ANALYZE_SET_TBL_POS.RangeType] = data;
            mAnalyzeTbl.AcceptChanges();
        }

        /// <summary>
        /// Only appends, never overwrites, so several tables can be written one after another into
        /// one file. Each line goes through its own SaveText call: the title line, the header, then
        /// one line per row. A failure returns false and leaves the lines already written in place.
        /// </summary>
        public bool saveAnalyzeTblToFile(string fileName)
        {
            // This title line is the marker readAnalyzeTblToFile searches for to find the section.
            string data = DS10Constants.ANALYZE_DATA_TITLE + "\r\n";
            if (!SaveText(false, fileName, data))
            {
                return false;
            }

            data = ANALYZE_TBL_HEADER + "\r\n";
            if (!SaveText(false, fileName, data))
            {
                return false;
            }

            foreach (DataRow d in mAnalyzeTbl.Rows)
            {
                data = d[(int)ANALYZE_SET_TBL_POS.ID].ToString();
                data += SEPARATOR;
                data += d[(int)ANALYZE_SET_TBL_POS.Title].ToString();
                data += SEPARATOR;
                data += d[(int)ANALYZE_SET_TBL_POS.Value].ToString();
                data += SEPARATOR;
                data += d[(int)ANALYZE_SET_TBL_POS.Range].ToString();
                data += SEPARATOR;
                data += d[(int)ANALYZE_SET_TBL_POS.RangeType].ToString();
                data += SEPARATOR;
                data += d[(int)ANALYZE_SET_TBL_POS.Unit].ToString();

                data += "\r\n";
                if (!SaveText(false, fileName, data))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the section written by saveAnalyzeTblToFile back into the existing rows.
        /// Exceptions from File.ReadAllLines, such as a missing file, are not caught here.
        /// </summary>
        public bool readAnalyzeTblToFile(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            int end = lines.Length;
            if (end < 1)
            {
                return false;
            }

            // At most five data lines are taken, the row count of the default table; the loop
            // stops earlier at the end of the file.
            const int MAX_DATA_NO = 5;
            const int TITLE_OFFSET = 1;
            const int COLUMN_TITLE_OFFSET = 1;

            // SearchDataTitle returns 0 both when nothing matches and when the title is on the
            // first line, so a section that starts the file is not found.
            int pos = SearchDataTitle(DS10Constants.ANALYZE_DATA_TITLE, lines);
            if (pos < 1)
            {
                return false;
            }

            // Example: for the lines [other, title, header, row1], SearchDataTitle gives 1. The
            // title offset moves to the header at 2, and the column title offset moves to the
            // first data line at 3; each check makes sure that line exists.
            pos += TITLE_OFFSET;
            if (pos >= end)
            {
                return false;
            }

            pos += COLUMN_TITLE_OFFSET;
            if (pos >= end)
            {
                return false;
            }

            // Lines are written into rows 0, 1, 2 and onward in turn, and no rows are added, so
            // the table must already hold a row for every line read. The count alone bounds the
            // section, since the next section's title is not looked for.
            for (int i = 0; i < MAX_DATA_NO; ++i)
            {
                SetAnalyzeTblToFile(i, lines[pos]);
                pos++;
                if (pos >= end)
                {
                    break;
                }
            }

            // Marks the overwritten rows as unchanged; the files in the Data folder change only
            // when SaveDB runs.
            mAnalyzeTbl.AcceptChanges();

            return true;
        }

        /// <summary>
        /// Matches whole lines exactly and case-sensitively, and returns the index of the first
        /// match.
        /// </summary>
        private int SearchDataTitle(string strHeader, string[] lines)
        {
            int iEnd = lines.Length;
            if (iEnd < 1)
            {
                return 0;
            }

            int pos = 0;
            foreach (string header in lines)
            {
                if (strHeader.Equals(header))
                {
                    break;
                }

                pos++;
                if (pos >= iEnd)
                {
                    return 0;
                }
            }

            return pos;
        }

        /// <summary>
        /// First true overwrites the file and false appends to it; every caller here passes false.
        /// Any exception is turned into a false result.
        /// </summary>
        private bool SaveText(bool First, string fileName, string str)
        {
            Encoding enc = Encoding.UTF8;
            bool bRes = true;

            try
            {
                if (First)
                {
                    File.WriteAllText(fileName, str, enc);
                }
                else
                {
                    File.AppendAllText(fileName, str, enc);
                }
            }
            catch
            {
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// Copies the comma-split fields of line into row index. A line with fewer than six fields
        /// leaves the row as it was, and fields after the sixth are ignored.
        /// </summary>
        private void SetAnalyzeTblToFile(int index, string line)
        {
            string[] str = line.Split(',');
            if (str.Length < (int)ANALYZE_SET_TBL_POS.Size)
            {
                return;
            }

            DataRow data = mAnalyzeTbl.Rows[index];
            data[(int)ANALYZE_SET_TBL_POS.ID] = str[(int)ANALYZE_SET_TBL_POS.ID];
            data[(int)ANALYZE_SET_TBL_POS.Title] = str[(int)ANALYZE_SET_TBL_POS.Title];
            data[(int)ANALYZE_SET_TBL_POS.Value] = str[(int)ANALYZE_SET_TBL_POS.Value];
            data[(int)ANALYZE_SET_TBL_POS.Range] = str[(int)ANALYZE_SET_TBL_POS.Range];
            data[(int)ANALYZE_SET_TBL_POS.RangeType] = str[(int)ANALYZE_SET_TBL_POS.RangeType];
            data[(int)ANALYZE_SET_TBL_POS.Unit] = str[(int)ANALYZE_SET_TBL_POS.Unit];
        }


        /// <summary>
        /// Adds the folder name and a closing backslash to the application path, so a file name can
        /// be joined on directly.
        /// </summary>
        private string getDataFolderName(string dbFolder)
        {
            return GetAppPath() +
                   @"\" + dbFolder + @"\";
        }

        /// <summary>
        /// Starts from the Personal special folder, the user's Documents folder, and adds a fixed
        /// subpath.
        /// </summary>
        private string GetAppPath()
        {
            string pth = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            
            return pth + @"\malcom\DS\";
        }


          //----------------------------------------
        //  read CSV file
        //----------------------------------------
        //  dt : Data table like data container
        //  hasHeader : true include column header
        //  fileName : source data file name
        //  separator : default is ","
        //  quote : "\"" if string include ","

        public void ReadCSV(DataTable dt, bool hasHeader, string fileName, string separator, bool quote)
        {        
            // csv read "UTF8"
            using (TextFieldParser parser = new TextFieldParser(fileName, Encoding.UTF8))
            {
                // separator
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(separator);
                // enclosure char " "
                parser.HasFieldsEnclosedInQuotes = quote;
                // read end
                if (parser.EndOfData)
                {
                    // An empty file returns with no columns added, which ReadCSVtoTable reports as
                    // false.
                    return;
                }
                // read first recode
                string[] fields = parser.ReadFields();
                // The first record's field count sets the number of columns, whether those fields
                // become the names or the first row.
                int cols = fields.Length;
                if (hasHeader)
                {
                    // read column header
                    for (int i = 0; i < cols; i++)
                    {
                        // adding column
                        dt.Columns.Add(new DataColumn(fields[i]));
                    }
                }
                else
                {
                    // making column header colum1 .... columN
                    for (int i = 0; i < cols; i++)
                    {
                        dt.Columns.Add(new DataColumn());
                    }
                    // adding first recode
                    DataRow addedRow = dt.NewRow();
                    for (int i = 0; i < cols; i++)
                    {
                        addedRow[i] = fields[i];
                    }
                    // add row to table    
                    dt.Rows.Add(addedRow);
                }
                // adding recode while Eof    
                while (!parser.EndOfData)
                {
                    // Each later record fills as many fields as the table has columns. A shorter
                    // record throws IndexOutOfRangeException, which readTbl catches, and a longer
                    // one has its extra fields dropped.
                    fields = parser.ReadFields();
                    DataRow addedRow = dt.NewRow();
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        addedRow[i] = fields[i];
                    }
                    dt.Rows.Add(addedRow);
                }
            }
        }

        //----------------------------------------
        // save data table to csv file
        //----------------------------------------
        //  dt : Data table like data container
        //  fileName : save file name
        //  hasHeader : true include column header
        //  separator : default is ","
        //  quote : "\"" if string include ","
        //  replace : replase include ',' to "space" or nop
        public void SaveToCSV(DataTable dt, string fileName, bool hasHeader, string separator, string quote, string replace)
        {

            // When quote is not empty, each quote character inside a name or value is replaced by
            // replace before the text is wrapped in quote. With an empty quote, as SaveCSVtoTable
            // passes, the text is written as it is. A table with no columns writes nothing.
            int rows = dt.Rows.Count;
            int cols = dt.Columns.Count;
            string str;
            StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8);
            if (hasHeader)
            {
                // writee column header
                for (int i = 0; i < cols; i++)
                {
                    if (quote != "")
                    {
                        str = dt.Columns[i].ColumnName.Replace(quote, replace);
                    }
                    else {
                        str = dt.Columns[i].ColumnName;
                    }
                    // The last column ends the line instead of adding a separator.
                    if (i != (cols - 1))
                    {
                        writer.Write(quote + str + quote + separator);
                    }
                    else
                    {
                        writer.WriteLine(quote + str + quote);
                    }
                }
            }
            // save table data to csv file    
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (quote != "")
                    {
                        str = dt.Rows[i][j].ToString().Replace(quote, replace);
                    }
                    else {
                        str = dt.Rows[i][j].ToString();
                    }
                    if (j != (cols - 1))
                    {
                        writer.Write(quote + str + quote + separator);
                    }
                    else
                    {
                        writer.WriteLine(quote + str + quote);
                    }
                }
            }
            writer.Close();
        }

        /// <summary>
        /// SaveToCSV returns nothing, so this reports true whenever the write does not throw.
        /// </summary>
        private bool SaveCSVtoTable(DataTable dt, string fileName, string separator)
        {
            bool hasHeader = true;

            SaveToCSV(dt, fileName, hasHeader, separator, string.Empty, string.Empty);

            return true;
        }

        // ---------------------------------------------------------------------
        // Public Function
        // ---------------------------------------------------------------------
        //
        //   
        // ===============================================
        // Oven TBL Read
        // 概　要　温度データ取得
        // 戻り値
        //                     true / false 
        // ===============================================
        public bool ReadOven()
        {
            // Unlike Read, this never creates the folder, and a missing folder returns false.
            // After a failed read it writes the seven-row default file and returns whether the
            // second read succeeded.
            if (mDbFolder.Length < 1) return false;

            String folderName;
            folderName = getDataFolderName(mDbFolder);
            if (Directory.Exists(folderName) == false) return false;


            bool result = true;
            if (!ReadOvenSetTbl(mDbFolder))
            {
                Console.WriteLine("Read OvenSetTbl Error.");
                MakeDefaultDBFile_OvenData(folderName);

                result = false;

                if (ReadOvenSetTbl(mDbFolder))
                {
                    result = true;
                }
            }
            return result;
        }

        private bool ReadOvenSetTbl(string dbFolder)
        {
            String filePath = getDataFolderName(dbFolder) + OVEN_SET_TBL;

            if (!readTbl(filePath, mOvenTbl) || mOvenTbl.Rows.Count == 0)
            {
                mOvenTbl.Clear();
                mOvenTbl.Dispose();
                mOvenTbl = new DataTable();

                return false;
            }
            return true;
        }

        private void MakeDefaultDBFile_OvenData(string dbFolderName)
        {
            string filePath = dbFolderName + OVEN_SET_TBL;
            MakeOvenSetTblDefaultData(filePath, OVEN_SET_TBL_HEADER);
        }

        /// <summary>
        /// Overwrites the file with the header and seven rows. IDs 1 to 5 get a zone number equal
        /// to the ID and type 0, and IDs 6 and 7 get type 1; every temperature and length is 0.
        /// This layout is what the index branches of the oven setters and readOvenTblToFile's count
        /// of seven expect.
        /// </summary>
        private void MakeOvenSetTblDefaultData(string fileName, string sHeader)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, Encoding.UTF8);
            }
            catch
            {
                if (sw != null)
                {
                    sw.Close();
                }
                return;
            }
            sw.WriteLine(sHeader);

            string data = "1,1,0,0,0";
            for (int i = 0; i < 5; ++i)
            {
                data = string.Format("{0},{1},0,0,0", (i + 1), (i + 1));
                sw.WriteLine(data);
            }


            data = "6,6,0,0,1";
            sw.WriteLine(data);

            data = "7,7,0,0,1";
            sw.WriteLine(data);

            sw.Close();

        }

        /// <summary>
        /// One entry per oven row in row order, so list index i matches oven row i.
        /// </summary>
        public void getTempFromOvenSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();
            foreach (DataRow d in mOvenTbl.Rows)
            {
                arrayList.Add(d[(int)OVEN_SET_TBL_POS.Temperature].ToString());
            }
        }

        public void getLengthFromOvenSetTbl(ArrayList arrayList)
        {
            arrayList.Clear();
            foreach (DataRow d in mOvenTbl.Rows)
            {
                arrayList.Add(d[(int)OVEN_SET_TBL_POS.Length].ToString());
            }
        }

        /// <summary>
        /// index must be an existing row, since the row is fetched before the branches. Every
        /// index gets zone index + 1, indexes 0 to 4 type 0 and 5 and 6 type 1, as in the default
        /// file; any other index changes nothing.
        /// </summary>
        public void setTempFormOvenSetTbl_WhereIndex(int index, string data)
        {
            DataRow dataRow = mOvenTbl.Rows[index];

            if (0 <= index && index <= 4)
            {
                dataRow[(int)OVEN_SET_TBL_POS.Temperature] = data;
                dataRow[(int)OVEN_SET_TBL_POS.ZoneNumber] = (index + 1).ToString();
                dataRow[(int)OVEN_SET_TBL_POS.Type] = "0";
            }
            else if (5 == index)
            {
                dataRow[(int)OVEN_SET_TBL_POS.Temperature] = data;
                dataRow[(int)OVEN_SET_TBL_POS.ZoneNumber] = (index + 1).ToString();
                dataRow[(int)OVEN_SET_TBL_POS.Type] = "1";
            }
            else if (6 == index)
            {
                dataRow[(int)OVEN_SET_TBL_POS.Temperature] = data;
                dataRow[(int)OVEN_SET_TBL_POS.ZoneNumber] = (index + 1).ToString();
                dataRow[(int)OVEN_SET_TBL_POS.Type] = "1";
            }
            mOvenTbl.AcceptChanges();
        }

        /// <summary>
        /// Length is written for any index first. For 5 and 6 it is then reset to "0", so those
        /// rows always keep length 0.
        /// </summary>
        public void setLengthFormOvenSetTbl_WhereIndex(int index, string data)
        {
            DataRow dataRow = mOvenTbl.Rows[index];

            dataRow[(int)OVEN_SET_TBL_POS.Length] = data;

            if (0 <= index && index <= 4)
            {
                dataRow[(int)OVEN_SET_TBL_POS.Length] = data;
                dataRow[(int)OVEN_SET_TBL_POS.ZoneNumber] = (index + 1).ToString();
                dataRow[(int)OVEN_SET_TBL_POS.Type] = "0";
            }
            else if (5 == index)
            {
                dataRow[(int)OVEN_SET_TBL_POS.Length] = "0";
                dataRow[(int)OVEN_SET_TBL_POS.ZoneNumber] = (index + 1).ToString();
                dataRow[(int)OVEN_SET_TBL_POS.Type] = "1";
            }
            else if (6 == index)
            {
                dataRow[(int)OVEN_SET_TBL_POS.Length] = "0";
                dataRow[(int)OVEN_SET_TBL_POS.ZoneNumber] = (index + 1).ToString();
                dataRow[(int)OVEN_SET_TBL_POS.Type] = "1";
            }

            mOvenTbl.AcceptChanges();
        }

        /// <summary>
        /// Uses the same appended layout as saveAnalyzeTblToFile: the oven title, the oven header,
        /// then five fields per row.
        /// </summary>
        public bool saveOvenTblToFile(string fileName)
        {
            string data = DS10Constants.OVEN_DATA_TITLE + "\r\n";
            if (!SaveText(false, fileName, data))
            {
                return false;
            }

            data = OVEN_SET_TBL_HEADER + "\r\n";
            if (!SaveText(false, fileName, data))
            {
                return false;
            }

            foreach (DataRow d in mOvenTbl.Rows)
            {
                data = d[(int)OVEN_SET_TBL_POS.ID].ToString();
                data += SEPARATOR;
                data += d[(int)OVEN_SET_TBL_POS.ZoneNumber].ToString();
                data += SEPARATOR;
                data += d[(int)OVEN_SET_TBL_POS.Temperature].ToString();
                data += SEPARATOR;
                data += d[(int)OVEN_SET_TBL_POS.Length].ToString();
                data += SEPARATOR;
                data += d[(int)OVEN_SET_TBL_POS.Type].ToString();

                data += "\r\n";
                if (!SaveText(false, fileName, data))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Steps over the oven title and header as readAnalyzeTblToFile does, then copies up to
        /// seven data lines into the existing rows 0 to 6.
        /// </summary>
        public bool readOvenTblToFile(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            int end = lines.Length;
            if (end < 1)
            {
                return false;
            }

            const int MAX_DATA_NO = 7;
            const int TITLE_OFFSET = 1;
            const int COLUMN_TITLE_OFFSET = 1;

            int pos = SearchDataTitle(DS10Constants.OVEN_DATA_TITLE, lines);
            if (pos < 1)
            {
                return false;
            }

            pos += TITLE_OFFSET;
            if (pos >= end)
            {
                return false;
            }

            pos += COLUMN_TITLE_OFFSET;
            if (pos >= end)
            {
                return false;
            }

            for (int i = 0; i < MAX_DATA_NO; ++i)
            {
                SetOvenTblToFile(i, lines[pos]);
                pos++;
                if (pos >= end)
                {
                    break;
                }
            }

            mOvenTbl.AcceptChanges();

            return true;
        }

        /// <summary>
        /// A line with fewer than five fields leaves row index unchanged.
        /// </summary>
        private void SetOvenTblToFile(int index, string line)
        {
            string[] str = line.Split(',');
            if (str.Length < (int)OVEN_SET_TBL_POS.Size)
            {
                return;
            }

            DataRow data = mOvenTbl.Rows[index];
            data[(int)OVEN_SET_TBL_POS.ID] = str[(int)OVEN_SET_TBL_POS.ID];
            data[(int)OVEN_SET_TBL_POS.ZoneNumber] = str[(int)OVEN_SET_TBL_POS.ZoneNumber];
            data[(int)OVEN_SET_TBL_POS.Temperature] = str[(int)OVEN_SET_TBL_POS.Temperature];
            data[(int)OVEN_SET_TBL_POS.Length] = str[(int)OVEN_SET_TBL_POS.Length];
            data[(int)OVEN_SET_TBL_POS.Type] = str[(int)OVEN_SET_TBL_POS.Type];

        }
        /// <summary>
        /// Adds the lengths of rows 0 up to PreheatNum - 1. Row 0 is counted before the loop, so
        /// PreheatNum 0 or 1 both give row 0's length alone, and PreheatNum 3 adds rows 0, 1 and 2.
        /// The table must hold at least one row and at least PreheatNum rows.
        /// </summary>
        public int getFullLengthFromOvenTbl(int PreheatNum)
        {
            int fullLength = 0;
            ArrayList lengthArray = new ArrayList();
            getLengthFromOvenSetTbl(lengthArray);

            fullLength = DS10Constants.getStringToInt(lengthArray[0].ToString());
            for (int i = 1; i < PreheatNum; ++i)
            {
                if (i > PreheatNum)
                {
                    break;
                }
                fullLength += DS10Constants.getStringToInt(lengthArray[i].ToString());
            }
            return fullLength;
        }

        // ---------------------------------------------------------------------
        // Public Function
        // ---------------------------------------------------------------------
        //
        //   
        // ===============================================
        // ReflowDB Read
        // 概　要　リフローデータ取得
        // 戻り値
        //                     true / false 
        // ===============================================
        public bool ReadReflow()
        {
            // Same fallback as ReadOven. A missing folder gives false, and after a failed read it
            // writes a one-row default file and returns the second read's result.
            if (mDbFolder.Length < 1) return false;
            String folderName;
            folderName = getDataFolderName(mDbFolder);
            if (Directory.Exists(folderName) == false) return false;

            bool result = true;
            if (!ReadReflowSetTbl(mDbFolder))
            {
                Console.WriteLine("Read ReflowSetTbl Error.");
                MakeDefaultDBFile_ReflowData(folderName);

                result = false;

                if (ReadReflowSetTbl(mDbFolder))
                {
                    result = true;
                }
            }
            return result;
        }

        private bool ReadReflowSetTbl(string dbFolder)
        {
            String filePath = getDataFolderName(dbFolder) + REFLOW_SET_TBL;

            if (!readTbl(filePath, mReflowTbl) || mReflowTbl.Rows.Count == 0)
            {
                mReflowTbl.Clear();
                mReflowTbl.Dispose();
                mReflowTbl = new DataTable();

                return false;
            }
            return true;
        }

        private void MakeDefaultDBFile_ReflowData(string dbFolderName)
        {
            string filePath = dbFolderName + REFLOW_SET_TBL;
            MakeReflowSetTblDefaultData(filePath, REFLOW_SET_TBL_HEADER);
        }

        /// <summary>
        /// Overwrites the file with the header and one row: placeholder text for date, name and
        /// machine name, conveyor speed 0.0, O2 concentration 0, full length 0 and preheat number
        /// 5.
        /// </summary>
        private void MakeReflowSetTblDefaultData(string fileName, string sHeader)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, Encoding.UTF8);
            }
            catch
            {
                if (sw != null)
                {
                    sw.Close();
                }
                return;
            }
            sw.WriteLine(sHeader);

            string data = "Date,Name,Machine Name,0.0,0,0,5";
            sw.WriteLine(data);

            sw.Close();

        }

        /// <summary>
        /// All reflow settings live in row 0, and every getter and setter below indexes it. That
        /// row exists only after a successful ReadReflowSetTbl.
        /// </summary>
        public string getDateFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.Date].ToString();
        }

        /// <summary>
        /// Each reflow setter stores the text and calls AcceptChanges; SaveDB then writes it to the
        /// file.
        /// </summary>
        public void setDateFormReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.Date] = data;
            mReflowTbl.AcceptChanges();
        }

        public string getNameFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.Name].ToString();
        }

        public void setNameFormReflowSetTbl(string data)
        {
             mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.Name] = data;
             mReflowTbl.AcceptChanges();
        }

        public string getMachineNameFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.MachineName].ToString();
        }

        public void setMachineNameFormReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.MachineName] = data;
            mReflowTbl.AcceptChanges();
        }

        public string getConvSpeedFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.ConveyorSpeed].ToString();
        }

        public void setConvSpeedFormReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.ConveyorSpeed] = data;
            mReflowTbl.AcceptChanges();
        }

        public string getO2ConcFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.O2_Conc].ToString();
        }

        public void setO2ConcFormReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.O2_Conc] = data;
            mReflowTbl.AcceptChanges();
        }

        public string getFullLengthFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.FullLength].ToString();
        }

        public string getPreheatNumberFromReflowSetTbl()
        {
            return mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.PreheatNumber].ToString();
        }

        public void setPreheatNumberFormReflowSetTbl(string data)
        {
            mReflowTbl.Rows[0][(int)REFLOW_SET_TBL_POS.PreheatNumber] = data;
            mReflowTbl.AcceptChanges();
        }

        /// <summary>
        /// Appends the reflow title, header and every row with seven fields each, like the other
        /// save...TblToFile methods.
        /// </summary>
        public bool saveReflowTblToFile(string fileName)
        {
            string data = DS10Constants.REFLOW_DATA_TITLE + "\r\n";
            if (!SaveText(false, fileName, data))
            {
                return false;
            }
            data = REFLOW_SET_TBL_HEADER + "\r\n";
            if (!SaveText(false, fileName, data))
            {
                return false;
            }

            foreach (DataRow d in mReflowTbl.Rows)
            {
                data = d[(int)REFLOW_SET_TBL_POS.Date].ToString();
                data += SEPARATOR;
                data += d[(int)REFLOW_SET_TBL_POS.Name].ToString();
                data += SEPARATOR;
                data += d[(int)REFLOW_SET_TBL_POS.MachineName].ToString();
                data += SEPARATOR;
                data += d[(int)REFLOW_SET_TBL_POS.ConveyorSpeed].ToString();
                data += SEPARATOR;
                data += d[(int)REFLOW_SET_TBL_POS.O2_Conc].ToString();
                data += SEPARATOR;
                data += d[(int)REFLOW_SET_TBL_POS.FullLength].ToString();
                data += SEPARATOR;
                data += d[(int)REFLOW_SET_TBL_POS.PreheatNumber].ToString();

                data += "\r\n";
                if (!SaveText(false, fileName, data))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the first data line after the reflow title and header is read, into row 0; any
        /// further lines in the section are ignored.
        /// </summary>
        public bool readReflowTblToFile(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            int end = lines.Length;
            if (end < 1)
            {
                return false;
            }

            const int MAX_DATA_NO = 1;
            const int TITLE_OFFSET = 1;
            const int COLUMN_TITLE_OFFSET = 1;

            int pos = SearchDataTitle(DS10Constants.REFLOW_DATA_TITLE, lines);
            if (pos < 1)
            {
                return false;
            }

            pos += TITLE_OFFSET;
            if (pos >= end)
            {
                return false;
            }

            pos += COLUMN_TITLE_OFFSET;
            if (pos >= end)
            {
                return false;
            }

            SetReflowTblToFile(0, lines[pos]);

            mReflowTbl.AcceptChanges();

            return true;
        }

        /// <summary>
        /// A line with fewer than seven fields leaves row index as it was.
        /// </summary>
        private void SetReflowTblToFile(int index, string line)
        {
            string[] str = line.Split(',');
            if (str.Length < (int)REFLOW_SET_TBL_POS.Size)
            {
                return;
            }

            DataRow data = mReflowTbl.Rows[index];
            data[(int)REFLOW_SET_TBL_POS.Date] = str[(int)REFLOW_SET_TBL_POS.Date];
            data[(int)REFLOW_SET_TBL_POS.Name] = str[(int)REFLOW_SET_TBL_POS.Name];
            data[(int)REFLOW_SET_TBL_POS.MachineName] = str[(int)REFLOW_SET_TBL_POS.MachineName];
            data[(int)REFLOW_SET_TBL_POS.ConveyorSpeed] = str[(int)REFLOW_SET_TBL_POS.ConveyorSpeed];
            data[(int)REFLOW_SET_TBL_POS.O2_Conc] = str[(int)REFLOW_SET_TBL_POS.O2_Conc];
            data[(int)REFLOW_SET_TBL_POS.FullLength] = str[(int)REFLOW_SET_TBL_POS.FullLength];
            data[(int)REFLOW_SET_TBL_POS.PreheatNumber] = str[(int)REFLOW_SET_TBL_POS.PreheatNumber];
        }

    }
}
