/*
 * Loads and saves three-channel measurement files as IBM437 text, moving the data between those
 * files and the buffers and settings held by DS10Constants. The layout is: a version line, the
 * sampling interval, the row count, a blank line, the comma-separated analyze items, another line,
 * and then one "time,ch1,ch2,ch3" row per sample. Both read paths first call GetDataFileFolder to
 * pick a file, then parse it line by line. ReadMeasurementFile fills the single-graph buffers,
 * while ReadMeasurementFile_DS10_Dual fills the _DualGraph buffers and the second analyze item.
 * Saving writes that same layout and then hands the file name to the analyze item's SaveFile.
 */
using System;
using System.Text;
using System.IO;                //for File IO
using System.Windows.Forms;     //for MessageBox
using System.Windows.Forms.DataVisualization.Charting;
using DS10;

namespace DS10
{
    public class FileIO
    {
        /// <summary>
        /// Composite format with zero decimals, used by CheckDecimalPoint. For example, 12.6
        /// becomes "13".
        /// </summary>
        private static string str_format = "{0:f0}";

        /// <summary>
        /// 計測データファイルの列位置
        /// </summary>
        private enum MEASUREMENT_DATA_POS : int
        {
            Time = 0,
            CH1 = 1,
            CH2 = 2,
            CH3 = 3,
        }

        /// <summary>
        /// グラフ表示用計測データファイル読込 2系統版
        /// </summary>
        /// <returns>true: success/false: cancel or failed</returns>
        public bool ReadMeasurementFile_Dual()
        {
            string line = string.Empty;     //行読込み用

            //データファイル確認
            if (!GetDataFileFolder(ref line))
            {
                return false;
            }

            if (line.Length < 1)
            {
                return false;
            }

            // An empty file name cannot come from a confirmed dialog, but it is rejected anyway
            // before parsing.
            return (ReadMeasurementFile_DS10_Dual(line));
        }

        /// <summary>
        /// 計測データファイル読込処理 2系統版
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns></returns>
        private bool ReadMeasurementFile_DS10_Dual(string fileName)
        {
            string line = string.Empty;     //行読込み用

            // Every early return leaves through the using block, so the reader is disposed even
            // where Close is not called.
            using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding("IBM437")))
            {
                //file ver
                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                // A first line that is not an integer, or is zero or negative, counts as an
                // unknown format. The user sees ErrorMessage4, and nothing in DS10Constants has
                // been changed yet.
                if (getFileVer(line) <= 0)
                {
                    MessageBox.Show(DS10.Properties.Resources.ErrorMessage4);
                    sr.Close();
                    return false;
                }
                //logging interval
                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                // int.Parse throws on a non-numeric interval line, and that exception is not
                // caught here.
                DS10Constants.SetSamplingTime_DualGraph(int.Parse(line));

                //記録回数
                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                int count = int.Parse(line);
                // The row count is recorded before the rows are read. If the data ends early, the
                // stored size can exceed the rows actually filled.
                DS10Constants.SetRcvDataSize_DualGraph(count);

                // The fourth line is read only to skip it. The file is rejected if it is missing.
                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                string[] strArray = line.Split(',');

                // The analyze items are stored as read. When decimal points are not in use,
                // CheckDecimalPoint then rounds entries 1..3 in place, and the stored array is the
                // same array object, so it sees the rounding.
                DS10Constants.GetAnalyzeDataItem2().Item = strArray;

                if (!DS10Constants.IsDecimalPoint())
                {
                    CheckDecimalPoint(strArray);
                }
                //no data
                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                // Clearing first means that slots after an early blank row hold zero instead of
                // the previous file's values.
                DS10Constants.ClearRcvBuff_DualGraph();//Receive Buffer

                ushort[,] rcvBuff = DS10Constants.GetRcvBuff_DualGraph();

                for (int i = 0; i < count; i++)
                {
                    //no data
                    if ((line = sr.ReadLine()) == null)
                    {
                        return false;
                    }
                    //size 0
                    if (line.Length <= 0)
                    {
                        // A blank row ends reading early but still returns true, so the rest of
                        // the buffer stays zero.
                        break;
                    }
                    string[] wLine = line.Split(',');

                    // Channel values are stored as tenths in ushort. For example, "23.5" is parsed
                    // to 23.5, times 10 gives 235. Any fraction beyond tenths is truncated by the
                    // cast.
                    rcvBuff[0, i] = (ushort)(double.Parse(wLine[(int)MEASUREMENT_DATA_POS.CH1]) * 10);
                    rcvBuff[1, i] = (ushort)(double.Parse(wLine[(int)MEASUREMENT_DATA_POS.CH2]) * 10);
                    rcvBuff[2, i] = (ushort)(double.Parse(wLine[(int)MEASUREMENT_DATA_POS.CH3]) * 10);
                }

                sr.Close();

                return true;
            }
        }

        /// <summary>
        /// データファイルセーブ機能
        /// </summary>
        /// <param name="item">解析データ項目</param>
        /// <param name="defFileName">ファイル名</param>
        /// <param name="SampTime">サンプリング時間</param>
        /// <param name="pfdnum">取得データ件数</param>
        /// <param name="pfd">測定データ 3chデータ</param>
        public void SaveMeasureFile(AnalyzeDataItem item, string defFileName, int SampTime, int pfdnum, ushort[,] pfd)
        {
            // The dialog asks before overwriting. Cancelling writes nothing and skips the settings
            // save.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = defFileName;
            dlg.InitialDirectory = @"";
            dlg.Filter = DS10.Properties.Resources.FileIO_Msg1;
            dlg.FilterIndex = 1;
            dlg.Title = DS10.Properties.Resources.FileIO_Msg3;
            dlg.RestoreDirectory = true;
            dlg.OverwritePrompt = true;
            dlg.CheckPathExists = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = dlg.FileName;
                string line = string.Empty;
                StreamWriter sw = new StreamWriter(dlg.FileName, false, Encoding.GetEncoding("IBM437"));

                // Writing version 2 means ReadMeasurementFile will also call item.ReadFile on this
                // file when it is loaded later.
                sw.WriteLine("2");              //version
                sw.WriteLine(SampTime.ToString());  //logging interval
                sw.WriteLine(pfdnum.ToString());    //count
                // Placeholder for the fourth line, which both readers skip.
                sw.WriteLine("");               //NULL data
                line = string.Empty;

                //Analyze Setting Item
                for (int i = 0; i < item.Item.Length - 1; i++)
                {
                    line += (item.Item[i] + ",");
                }
                line += item.Item[item.Item.Length - 1];
                sw.WriteLine(line);
                line = string.Empty;
                //NULL Data
                sw.WriteLine("");

                for (int i = 0; i < pfdnum; i++)
                {
                    // The time is rebuilt from the index rather than stored. With SampTime 500 and
                    // i = 3: 500*3*0.001 = 1.5, written as "0001.50". The readers skip this
                    // column.
                    line = (SampTime * i * 0.001).ToString("#0000.00") + ",";
                    // Reverses the tenths scaling used on read. For example, 235 * 0.1 is written
                    // as "23.5".
                    line += (pfd[0, i] * 0.1).ToString("f1") + ",";
                    line += (pfd[1, i] * 0.1).ToString("f1") + ",";
                    line += (pfd[2, i] * 0.1).ToString("f1");
                    sw.WriteLine(line);
                }

                sw.Close();

                // Runs only after the data file is closed. The settings come from
                // DS10Constants.GetAnalyzeDataItem(), not from the item parameter.
                SaveSettingsData(fileName);
            }

        }

        /// <summary>
        /// 解析データ項目 セーブ
        /// </summary>
        /// <param name="fileName">保存ファイル名</param>
        /// <returns></returns>
        private void SaveSettingsData(string fileName)
        {
            // The confirmation message appears only when SaveFile reports success. A failure
            // returns without any message here.
            if (!DS10Constants.GetAnalyzeDataItem().SaveFile(fileName))
            {
                return;
            }
            MessageBox.Show(DS10.Properties.Resources.FileIO_Msg4);
        }

        /// <summary>
        /// グラフ表示用計測データファイル読込
        /// </summary>
        /// <returns>true: success/false: cancel or failed</returns>
        public bool ReadMeasurementFile()
        {
            string fileName = string.Empty;

            //データファイル確認
            if (!GetDataFileFolder(ref fileName))
            {
                return false;
            }

            if (fileName.Length < 1)
            {
                return false;
            }

            string line = string.Empty;     //行読込み用
            using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding("IBM437")))
            {
                //file ver
                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                // The version is kept here because it later decides whether a settings read
                // follows the data.
                int fileVer = getFileVer(line);
                if (fileVer <= 0)
                {
                    MessageBox.Show(DS10.Properties.Resources.ErrorMessage4);
                    sr.Close();
                    return false;
                }
                //logging interval
                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                DS10Constants.SetSamplingTime(int.Parse(line));

                //記録回数
                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                int count = int.Parse(line);
                // Sets the single-graph size. The dual read uses the _DualGraph setters instead.
                DS10Constants.SetRcvDataSize(count);

                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                string[] strArray = line.Split(',');

                AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
                item.Item = strArray;

                if (!DS10Constants.IsDecimalPoint())
                {
                    CheckDecimalPoint(strArray);
                }
                //no data
                if ((line = sr.ReadLine()) == null)
                {
                    return false;
                }

                ushort[,] rcvBuff = DS10Constants.GetRcvBuff();
                // Cleared first, as in the dual-graph read, so slots after an early blank row
                // do not keep the previous file's values.
                Array.Clear(rcvBuff, 0, rcvBuff.Length);

                for (int i = 0; i < count; i++)
                {
                    //no data
                    if ((line = sr.ReadLine()) == null)
                    {
                        return false;
                    }
                    //size 0
                    if (line.Length <= 0)
                    {
                        break;
                    }
                    string[] wLine = line.Split(',');

                    rcvBuff[0, i] = (ushort)(double.Parse(wLine[(int)MEASUREMENT_DATA_POS.CH1]) * 10);
                    rcvBuff[1, i] = (ushort)(double.Parse(wLine[(int)MEASUREMENT_DATA_POS.CH2]) * 10);
                    rcvBuff[2, i] = (ushort)(double.Parse(wLine[(int)MEASUREMENT_DATA_POS.CH3]) * 10);
                }

                sr.Close();

                //解析データ項目 読込 (ver 2以降)
                if (fileVer > 1 && !item.ReadFile(fileName))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// データファイル選択
        /// </summary>
        /// <param name="fileName">選択されたファイル名</param>
        /// <returns>true: selected/false: cancel</returns>
        private bool GetDataFileFolder(ref string fileName)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = DS10.Properties.Resources.FileIO_Msg1;
            dlg.FilterIndex = 1;
            dlg.Title = DS10.Properties.Resources.FileIO_Msg2;
            dlg.RestoreDirectory = true;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            // The dialog starts in the last folder used, and a confirmed pick updates that folder
            // for the next open.
            dlg.InitialDirectory = DS10Constants.GetFileDataFolder();

            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            fileName = dlg.FileName;
            DS10Constants.SetFileDataFolder(Path.GetDirectoryName(dlg.FileName));

            return true;
        }

        /// <summary>
        /// ファイルバージョン取得
        /// </summary>
        /// <param name="line">バージョン行</param>
        /// <returns>バージョン (不正時は0)</returns>
        private int getFileVer(string line)
        {
            int ver = 0;

            try
            {
                // Any parse failure, including a null line, falls to 0, which callers treat as
                // invalid.
                ver = int.Parse(line);
            }
            catch
            {
                ver = 0;
            }

            return ver;
        }

        /// <summary>
        /// 解析データ項目の小数点表記変換
        /// </summary>
        /// <param name="strArray">解析データ項目</param>
        private void CheckDecimalPoint(string[] strArray)
        {
            // Arrays with fewer than seven items are left untouched.
            if (strArray.Length < 7)
            {
                return;
            }

            string value = string.Empty;
            double number = 0;

            for (int i = (int)MEASUREMENT_DATA_POS.CH1; i <= (int)MEASUREMENT_DATA_POS.CH3; i++)
            {
                value = strArray[i];
                // Empty entries are skipped so they stay empty and are not turned into "0".
                if (value.Length > 0)
                {
                    number = DS10Constants.getStringToDouble(value);
                    strArray[i] = string.Format(str_format, number);
                }
            }
        }
    }
}
