/*
 * Reads measurements from a device over a serial port at 38400 baud, no parity, 8 data bits and
 * one stop bit, and also loads, saves and prints them. A reception starts on the UI thread with a
 * progress form. It then runs StartComSelect, startCom, DS10Open and DataReception on a
 * thread-pool task, and the awaited result returns to StartCommunication, which closes the
 * progress form and reports the outcome. The received summary and body go into shared storage held
 * by DS10Constants, while DataLoad fills the pfd array. SampTime is set as a side effect of
 * CommandA or DataLoad. The designer buttons and list are hidden at construction, and public
 * wrapper methods and Get_ accessors expose the handlers and data to callers outside the form,
 * such as the tab control built in MakeUserCtrl.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Printing;
using System.IO.Ports;
using DS10.Properties;
using Microsoft.Win32;

namespace DS10
{ 
    public partial class MainForm : Form
    {
        #region 変数設定
        /// <summary>
        /// Lets DisplayCommErrMsg call itself again on the UI thread through Control.Invoke when it
        /// is reached from the reception task.
        /// </summary>
        private delegate void DisplayCommErrMsg_Delegate(string s);

        /// <summary>
        /// COMポート名
        /// </summary>
        private string mPortName = string.Empty;

        /// <summary>
        /// 測定した値を格納する受信バッファ
        /// </summary>
        private ushort[,] pfd = new ushort[3, 87040];

        /// <summary>
        /// 受信したデータの行数
        /// </summary>
        private int pfdnum;

        /// <summary>
        /// サンプリングタイム
        /// </summary>
        private int SampTime;

        /// <summary>
        /// フォームのスクリーンイメージ
        /// </summary>
        private Bitmap memoryImage;

        /// <summary>
        /// シリアルポート
        /// </summary>
        private SerialPort port;

        /// <summary>
        /// 右下の余白
        /// </summary>
        private Size MarginRB;

        /// <summary>
        /// 受信日時
        /// </summary>
        private string mDate;

        /// <summary>
        /// Settings file object. MakeUserCtrl creates it, registers it with DS10Constants and reads
        /// from it during construction, and ExitApp writes every setting back through it when the
        /// form closes.
        /// </summary>
        private INIFileIO mIniFile;

        /// <summary>
        /// Tab control built in MakeUserCtrl and given this form in its constructor. Resize and
        /// list-refresh requests from this form are forwarded to it.
        /// </summary>
        private TabCtrl_UserControl mCtrl;

        // Import Win API.
        // APIの取り込み
        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(
            IntPtr hdcDest, // handle to destination DC Destination DCハンドル (destination device context)
            int nXDest,     // x-coord of destination upper-left corner Destination x座標 (x-coord of destination upper-left corner)
            int nYDest,     // y-coord of destination upper-left corner Destination y座標 (y-coord of destination upper-left corner)
            int nWidth,     // width of destination rectangle width 幅(width of destination rectangle)
            int nHeight,    // height of destination rectangle 高さ(height of destination rectangle)
            IntPtr hdcSrc, // handle to source DC Source DCハンドル(source device context)
            int nXSrc,      // x-coordinate of source upper-left corner 
            int nYSrc,      // y-coordinate of source upper-left corner 
            int dwRop       // raster operation code
            );

        /// <summary>
        ///他のAPIの定数(constant)
        /// </summary>
        const int SRCCOPY = 0x00CC0020;
        #endregion 変数設定

        // 隠れフィールド　//
        #region 追加 変数
        private Form_CommProgress mProgressForm = null;
        #endregion 追加 変数
        #region 追加 関数
        /// <summary>
        /// Starts a reception from the UI thread. The progress form is created only when none is
        /// open, centred over this window and shown modeless with this form as owner.
        /// StartCommunication returns at its first await, so this method returns while the transfer
        /// is still running.
        /// </summary>
        private void startCom_Thread()
        {
            if (mProgressForm == null)
            {
                mProgressForm = new Form_CommProgress();
            }
            DisplayFormInCenter(mProgressForm);
            mProgressForm.Show(this);

            StartCommunication(mPortName);
        }

        /// <summary>
        /// StartCommunication calls this on the UI thread once the task has finished. It closes and
        /// forgets the progress form so the next reception builds a new one. The tab control's list
        /// is refreshed only when bOK is true, so a failed or cancelled reception leaves the list
        /// as it was.
        /// </summary>
        public void startCom_Thread_End(bool bOK)
        {
            if (mProgressForm != null)
            {
                mProgressForm.Close();
                mProgressForm = null;
            }
            
            if (bOK)
            {
                UpDateListView();
            }

        }

        /// <summary>
        /// Centres the dialog on this form's bounds, not on the screen. Example: Left 100, Width
        /// 800 and a 300-wide dialog give Left 100 + (800 - 300) / 2 = 350, and Top works the same
        /// way from Height. StartPosition is set to Manual first so that Show keeps these
        /// coordinates.
        /// </summary>
        private void DisplayFormInCenter(Form_CommProgress form)
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Left = this.Left + (this.Width - form.Width) / 2;
            form.Top = this.Top + (this.Height - form.Height) / 2;
        }

        /// <summary>
        /// Sets the name DS10Open will use. In manual mode startCom overwrites it with the name
        /// built from the stored port number, and CommSearch can replace it with whichever port
        /// answered.
        /// </summary>
        public void SetPortNum(string sNum)
        {
            mPortName = sNum;
        }

        /// <summary>
        /// The progress value and stop flag are reset first, so a cancel from an earlier run does
        /// not end this one at once. The await resumes on the UI thread that called it, which lets
        /// startCom_Thread_End and MessageBox touch the form directly. A true result is still
        /// reported as a failure when the stop flag was raised during the transfer.
        /// </summary>
        public async void StartCommunication(string portName)
        {
            DS10Constants.SetProgressValue(0);
            DS10Constants.CommPortStopIs(false);
            
            bool bresult;
            bresult = await StartCommunicationJob(portName);

            if (bresult)
            {
                if (DS10Constants.IsCommPortStop())
                {
                    startCom_Thread_End(false);
                    MessageBox.Show(Resources.COMM_DS10_MSG2);
                }
                else
                {
                    startCom_Thread_End(true);
                    MessageBox.Show(Resources.COMM_DS10_MSG1);
                }
            }
            else
            {
                startCom_Thread_End(false);
                MessageBox.Show(Resources.COMM_DS10_MSG2);
            }


        }

        /// <summary>
        /// Runs the blocking open and read on a thread-pool thread, so the UI thread stays
        /// responsive while the progress form is shown.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> StartCommunicationJob(string portName)
        {
            return await System.Threading.Tasks.Task.Run(() =>
            {
                return StartComSelect(portName);
            });
        }

        /// <summary>
        /// 使用するCOMポートを決めて通信を開始する
        /// </summary>
        private bool StartComSelect(string portName)
        {
            // In manual mode the passed name is ignored and rebuilt from the stored port number: 3
            // gives "COM3", while 0 or a negative number gives "COM1". That name is also written
            // to DS10Constants.PORT_NAME before the port is opened. In automatic mode the name
            // passes through unchanged.
            if (DS10Constants.IsCommPortManual())
            {
                portName = "COM" + DS10Constants.GetCommNum().ToString();
                if (DS10Constants.GetCommNum() < 1)
                {
                    portName = "COM1";
                }
                DS10Constants.PORT_NAME = portName;
            }
            return startCom(portName);
        }

        /// <summary>
        /// ポートをOpenしてデータを受信する
        /// </summary>
        private bool startCom(string portName)
        {
            // An empty name falls back to "COM1". The name reaches mPortName only in manual mode.
            // In automatic mode DS10Open keeps the stored mPortName and may search every port
            // instead.
            if (portName.Length < 1)
            {
                portName = "COM1";
            }
            if (DS10Constants.IsCommPortManual())
            {
                mPortName = portName;
            }
            if (!DS10Open())
            {
                return (false);
            }
            // Recorded after the open because CommSearch may have switched mPortName to another
            // port that answered.
            DS10Constants.PORT_NAME = mPortName;
            if (!DataReception())
            {
                return (false);
            }
            return (true);
        }

        #endregion 追加 関数

        #region フォーム・イベント
        /// <summary>
        /// アプリケーション初期化
        /// </summary>
        public MainForm()
        {           

            //
            // フォーム デザイナが生成したコードの呼び出し
            //
            InitializeComponent();

            // Runs after InitializeComponent because it hides the designer controls and reads the
            // window title from resources in the language it has just selected.
            MakeUserCtrl();

        }
               
        /// <summary>
        /// フォームロード処理
        /// </summary>
        private void MainForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                // CreateSubKey opens the key or creates it when missing. GetValue returns null
                // when the "COM Port" value was never written. Any exception is swallowed and
                // leaves mPortName as it was.
                RegistryKey rKey = Registry.CurrentUser.CreateSubKey(@"Software\Ixmetor\" + "DS-10");
                mPortName = (string)rKey.GetValue("COM Port");
                rKey.Close();
            }
            catch { }
            // Only a null is replaced. An exception above leaves the empty initial value in place
            // instead.
            if (mPortName == null)//値が見つからないか、一度も保存されていない
            {
                mPortName = "1";
            }

            pfdnum = 0;

            DataListViewInit();

            // Fixed right and bottom margins in pixels, and the chart is stretched to the space
            // left of and above them. Example: a form 1000 wide with the chart at Left 300 gives a
            // width of 1000 - 300 - 28 = 672.
            MarginRB.Width = 28;
            MarginRB.Height = 51;

            Prof.Width = this.Width - Prof.Left - MarginRB.Width;
            Prof.Height = this.Height - Prof.Top - MarginRB.Height;

            // Sets the form's fixed size and position before placing the tab control. InitUserCtrl
            // relies on mCtrl, which the constructor has already built.
            InitView();
            InitUserCtrl();
        }

        /// <summary>
        /// フォームクローズイベント処理
        /// </summary>
        private void MainForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // FormClosed fires after FormClosing, so the ini file is written after the port name
            // has been stored in the registry.
            ExitApp();
        }

        /// <summary>
        /// メインフォームを閉じようとしたときのイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //レジストリに値を書き込む
            try
            {
                //COMポート番号をレジストリに書き込む
                RegistryKey rKey =
                    Registry.CurrentUser.CreateSubKey(@"Software\Ixmetor\" + "DS-10");
                // Stores whatever mPortName holds, including a name that CommSearch switched to. A
                // failure to write is ignored.
                rKey.SetValue("COM Port", mPortName);
                rKey.Close();
            }
            catch { }
        }

        /// <summary>
        /// メインフォーム初期化
        /// </summary>
        private void DataListViewInit()
        {
            // Builds a two-column list with seven labelled rows and no header, and DataLoad puts
            // the values into each row's second sub-item. This must be called again after
            // DataListView.Clear, because Clear removes the columns as well as the items.
            DataListView.GridLines = true;
            DataListView.Sorting = SortOrder.None;
            DataListView.View = View.Details;

            DataListView.Columns.Add("", 220, HorizontalAlignment.Center);
            DataListView.Columns.Add("", 136, HorizontalAlignment.Center);

            // Item表示(7行)
            DataListView.Items.Add(Resources.Item1);
            DataListView.Items.Add(Resources.Item2);
            DataListView.Items.Add(Resources.Item3);
            DataListView.Items.Add(Resources.Item4);
            DataListView.Items.Add(Resources.Item5);
            DataListView.Items.Add(Resources.Item6);
            DataListView.Items.Add(Resources.Item7);

            // タイトルを表示しない
            DataListView.HeaderStyle = ColumnHeaderStyle.None;
        }

        #region ボタン

        /// <summary>
        /// [DATA RECEPTION] ボタン Click Event
        /// データ受信処理
        /// </summary>
        private void DataReceptionBt_Click(object sender, System.EventArgs e)
        {
            // Same path that the public DataReceive wrapper takes.
            startCom_Thread();
           
        }

        /// <summary>
        /// COMポートからのデータの読み込み処理
        /// </summary>
        private bool DataReception()
        {
            // Runs on the reception task with the port already opened by DS10Open. mDate and
            // pfdnum are reset first, so a failed run leaves no date and a zero count. CommandA
            // must answer with a non-zero value, which also loads SampTime, before the summary is
            // requested.
            mDate = string.Empty;

            pfdnum = 0;
            
            if (CommandA() == 0)
            {
                DisplayCommErrMsg(Resources.ErrorMessage5);
                port.Close();
                return (false);
            }


            // Requests the one-line summary that ReadLine returns below.
            byte[] wBuf = new byte[] { 0x3a, 0x42, 0x0d, 0x0a };//  " : B 改行"
            port.Write(wBuf, 0, 4);

            string sResult = null;

            try
            {
                // ReadLine blocks until the port's NewLine arrives and returns the text before it.
                // An IOException is shown and ends the reception with the port closed.
                sResult = port.ReadLine();
            }
            catch (System.IO.IOException ie)
            {
                sResult = "0";
                MessageBox.Show(ie.Message);
                port.Close();
                return (false);
            }

           

            // The length of the summary line picks its parser: 42 characters for ReceiveCommData2,
            // 36 for ReceiveCommData. Shorter lines and other lengths get different messages, and
            // the port is closed on every failing path.
            if (sResult.Length == DS10Constants.COMM_ONE_LINE_SIZE2)
            {
                if (!ReceiveCommData2(sResult))
                {
                    port.Close();
                    return (false);
                }
            }
            else if (sResult.Length == DS10Constants.COMM_ONE_LINE_SIZE)
            {
                if (!ReceiveCommData(sResult))
                {
                    return (false);
                }
            }
            else
            {
                if (sResult.Length < DS10Constants.COMM_ONE_LINE_SIZE)
                {
                    MessageBox.Show(Resources.ErrorMessage2,
                        Resources.ErrorMessage1,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
                else//
                {
                    MessageBox.Show(Resources.ErrorMessage6,
                        Resources.ErrorMessage1,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }

                port.Close();
                return (false);
            }

            // A second command then requests the body. The 300 ms pause and the 13-byte read skip
            // a header whose content and read result are not used. The body is decoded into the
            // shared buffer from DS10Constants.GetRcvBuff, not into pfd.
            int nTempSize = DS10Constants.GetTempBuffSize();

            byte[] rBuf = new byte[nTempSize];
            byte[] wBuf2 = new byte[] { 0x3a, 0x43, 0x0d, 0x0a };// " : C 改行"
            ushort[,] tRcvBuff = DS10Constants.GetRcvBuff();
            port.Write(wBuf2, 0, 4);

            Thread.Sleep(300);//リファレンス設置分改良
            CommRead(port, ref rBuf, 0, 13, 1000);

            int icnt = 0;
            // Each pass reads two bytes into rBuf at offset i, so the bytes land next to each
            // other. The bound is half the temp size with a step of 2, so at most the first half
            // of rBuf is filled. Example: a temp size of 1000 allows offsets 0 to 498, which is
            // 250 pairs. A timeout or cancel inside CommRead ends the loop.
            for (int i = 0; i < nTempSize / 2; i += 2)
            {
                if (!CommRead(port, ref rBuf, i, 2, 1000))
                {
                    break;
                }
                // A pair of 0xFF bytes marks the end of the body and is zeroed. The bytes before
                // it are then split into six-byte records. Each record holds three ushort values
                // in the host's byte order, which go to rows 0 to 2 of column j.
                if (rBuf[i] == 0xff && rBuf[i + 1] == 0xff)
                {
                    rBuf[i] = 0;
                    rBuf[i + 1] = 0;
                    for (int j = 0; j < i / 2; j++)
                    {
                        if ((j * 6) >= nTempSize || (j * 6) >= DS10Constants.RCV_BUFF_SIZE)
                        {
                            break;
                        }
                        tRcvBuff[0, j] = BitConverter.ToUInt16(rBuf, (j * 6));
                        tRcvBuff[1, j] = BitConverter.ToUInt16(rBuf, (j * 6) + 2);
                        tRcvBuff[2, j] = BitConverter.ToUInt16(rBuf, (j * 6) + 4);

                        // pfdnum counts every decoded record, including a closing all-zero one,
                        // and is raised once more after the loop. Example: three records followed
                        // by an all-zero one give 4 + 1 = 5, and SetRcvDataSize stores 5 - 2 = 3.
                        pfdnum++;
                        if (tRcvBuff[0, j] == 0 && tRcvBuff[1, j] == 0 && tRcvBuff[2, j] == 0)
                        {
                            break;
                        }
                    }
                    pfdnum++;
                    break;
                }
                // icnt is the number of pairs read so far and drives the progress form. The stop
                // flag is checked after every pair.
                icnt++;
                DS10Constants.SetProgressValue(icnt);

                if (DS10Constants.IsCommPortStop())
                {
                    // 読込みキャンセルされた
                    break;
                }

            }
            // If no end marker arrived before a timeout or cancel, pfdnum is still 0. The stored
            // size then becomes -2, and the method returns false after closing the port.
            DS10Constants.SetRcvDataSize(pfdnum - 2);
            port.Close();

            if (pfdnum <= 0)
            {
                return (false);
            }

            // Calculate operation time
            // 実測時間を算出
            int nSec = pfdnum * SampTime / 60000;
            // Run time is pfdnum (two more than the stored size) times SampTime in milliseconds,
            // shown as minutes:seconds.hundredths, with nSec computed just above. Example: pfdnum
            // 1234 and SampTime 100 give 123400 ms, so nSec is 2, nMin is 3 and nHSec is 40, shown
            // as "2:03.40". Hundredths are zero-padded, so 5 prints as ".05".
            int nMin = (pfdnum  * SampTime - nSec * 60000) / 1000;
            int nHSec = ((pfdnum * SampTime) - (nSec * 60000) - (nMin * 1000)) / 10;
            string sTime;
            sTime = nSec.ToString() + ":" + nMin.ToString("D2") + "." + nHSec.ToString("D2");


            // Slot 0 was filled with "0" by ReceiveCommData or ReceiveCommData2. The run time
            // replaces it only after the body has been read.
            DS10Constants.GetAnalyzeDataItem().Item[0] = sTime;
            // The receive date is this computer's local time when the body finished, in the
            // current culture's default format.
            DateTime NowTime = DateTime.Now;

            mDate = NowTime.ToString();
            DS10Constants.GetAnalyzeDataItem().SetDate(mDate);

            return (true);
        }

        /// <summary>
        /// [EXIT] ボタン Click Event
        /// プログラムの終了
        /// </summary>
        private void EndBt_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClosing and FormClosed, so the registry and ini settings are saved
            // on this path too.
            Close();
        }

        /// <summary>
        /// [MEMORY ALL CLEAR]ボタン Click Event
        /// DS-10のメモリ内をクリア
        /// </summary>
        private void MemAllClr_Click(object sender, System.EventArgs e)
        {
          
            //TeraTerm 制御コード [送信]
            byte[] rBuf = new byte[] { 0x3a, 0x45, 0x0d, 0x0a };//" : E 改行"

            // Unlike a reception, this runs entirely on the UI thread, with the wait cursor shown
            // through the clear command, the one-second pause and the handshake. When no port can
            // be opened, DS10Open has already shown its own error.
            if (!DS10Open())//ポート番号修正Add
            {
                return;
            }
            this.Cursor = Cursors.WaitCursor;

            // Clear Command(All Clear Command "E")
            // クリアコマンド送信(All Clear Command "E")
            port.Write(rBuf, 0, 4);
            Thread.Sleep(1000);//リファレンス設置分

            // Reset Command(Clear Command "A")
            // リセットコマンド送信(All Clear Command "A")
            CommandA();//

            // The handshake's result is not checked, and the port is closed and the completion
            // message shown either way.
            port.Close();

            this.Cursor = Cursors.Default;

            MessageBox.Show(Resources.COMM_DS_MSG1);
        }

        /// <summary>
        /// [DATA SAVE] ボタン Click Event
        /// 今回測定したデータをテキストファイルに保存する。
        /// </summary>
        private void DataSave_Click(object sender, System.EventArgs e)
        {
            // Requires at least one stored record, and the stored size is -2 after a failed read.
            // The file holds the shared receive buffer, the analysis items and the sampling time
            // from DS10Constants, and FileIO writes it.
            if (DS10Constants.GetRcvDataSize() < 1)
            {
                MessageBox.Show(Resources.ErrorMessage3);
                return;
            }
            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            int nSize = DS10Constants.GetRcvDataSize();
            ushort[,] swk = DS10Constants.GetRcvBuff();
            int ns = DS10Constants.GetSamplingTime();
            // In the ja-JP culture the name starts with year, month and day, followed by hour,
            // minute and second and then " DS Data.txt". Other cultures put month and day before
            // the year.
            string filename = DateTimeToString(DateTime.Now) + " DS Data.txt";

            FileIO fileio = new FileIO();
            fileio.SaveMeasureFile(item, filename, ns, nSize, swk);
        }

        /// <summary>
        /// [DATA LOAD] ボタン Click Event
        /// データファイルをロードする。
        /// </summary>
        private void DataLoad_Click(object sender, System.EventArgs e)
        {
            // Open file dialog box.
            // ファイルダイアログを開く
            OpenFileDialog of = new OpenFileDialog();
            // Only .txt files are offered, and the dialog rejects files and paths that do not
            // exist.
            of.Filter = "Text file(*.txt)|*.txt";
            of.FilterIndex = 1;
            of.Title = "Please select the file you want to open";
            of.RestoreDirectory = true;
            of.CheckFileExists = true;
            of.CheckPathExists = true;

            if (of.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The list is rebuilt before the file is parsed, so a file that ends early leaves rows
            // without values.
            DataListView.Clear();                       // Data List Clear 
            DataListViewInit();                         // Data List Initialize 

            // Read File
            // ファイルのリード
            string tmpstr = string.Empty;
            // The file is read as code page 437 in a fixed order. It holds a record count that
            // must be positive, the sampling time, the row count for pfdnum, one skipped line, a
            // line of seven comma-separated list values, another skipped line, and then the rows.
            // A missing line returns with whatever was read so far, and a non-numeric count or
            // time throws from int.Parse.
            using (StreamReader streamIn = new StreamReader(of.FileName,Encoding.GetEncoding("IBM437") ))
            {
 
                // Number of data lines read.
                // リードデータの行数リード
                if ((tmpstr = streamIn.ReadLine()) == null)
                {
                    return;
                }
                if (int.Parse(tmpstr) <= 0)
                {
                    MessageBox.Show(Resources.ErrorMessage4);
                    streamIn.Close();
                    return;
                }

                // Sampling time, line number of read-data read.
                // サンプリングタイム、リードデータの行数のリード
                if ((tmpstr = streamIn.ReadLine()) == null)
                {
                    return;
                }
                // SampTime is replaced at once, so a file that ends early still changes the
                // sampling time that DrawProfile and Get_SampTime report.
                SampTime = int.Parse(tmpstr);
                if ((tmpstr = streamIn.ReadLine()) == null)
                {
                    return;
                }
                pfdnum = int.Parse(tmpstr);

                // Data list read
                // データリストのリード
                if ((tmpstr = streamIn.ReadLine()) == null)
                {
                    return;
                }
                if ((tmpstr = streamIn.ReadLine()) == null)
                {
                    return;
                }
                // Fewer than seven fields make the loop below throw IndexOutOfRangeException.
                string[] tmparray = tmpstr.Split(',');
                for (int i = 0; i < 7; i++)
                {
                    DataListView.Items[i].SubItems.Add(tmparray[i]);
                }

                // Reads the read address.
                // リードアドレスのリード
                if ((tmpstr = streamIn.ReadLine()) == null)
                {
                    return;
                }

                // Read Data
                // データのリード
                for (int i = 0; i < pfdnum; i++)
                {  
                    if ((tmpstr = streamIn.ReadLine()) == null)
                    {
                        return;
                    }

                    // A blank line ends the rows early, and the rows before it are the count.
                    if (tmpstr.Length <= 0)//Add
                    {
                        pfdnum = i;
                        break;
                    }

                    string[] tmpary = tmpstr.Split(',');
                    // Fields 1 to 3 of each row are parsed as decimals in the current culture and
                    // stored in tenths, so "25.3" becomes 253. Field 0 is skipped.
                    pfd[0, i] = (ushort)(double.Parse(tmpary[1])*10);
                    pfd[1, i] = (ushort)(double.Parse(tmpary[2])*10);
                    pfd[2, i] = (ushort)(double.Parse(tmpary[3])*10);
                }

                // close the file.
                streamIn.Close();
            }
        }
        #endregion//ボタン

        /// <summary>
        /// メインフォームリサイズ
        /// </summary>
        private void MainForm_Resize(object sender, System.EventArgs e)
        {
            // A size smaller than the initial view in either direction is ignored, so the tab
            // control is only laid out for the initial size or larger.
            if (this.Width < DS10Constants.VIEW_SIZE_X)
            {
                return;
            }
            if (this.Height < DS10Constants.VIEW_SIZE_Y)
            {
                return;
            }

            ReSizeMainForm(this.Width, this.Height);
        }

        /// <summary>
        /// [DATA PRINT] ボタン Click Event
        /// プロファイルとリストを印刷する。
        /// </summary>
        private void buDataPrint_Click(object sender, System.EventArgs e)
        {
            // The stored preview flag decides whether to preview or print at once, and the Print
            // class builds the output itself.
            Print Printer = new Print();
            if (DS10Constants.IsPrintPreview())
            {
                Printer.DataPrintPreView();
                return;
            }
            Printer.DataPrint();
        }

        /// <summary>
        /// リスト印刷の際のPrintPage Event
        /// </summary>
        private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Lays out a table of eight rows, each 30 units high, starting at y = 150. Nine
            // horizontal rules run from y = 150 to 390, and vertical rules at x = 100, 380 and 640
            // split a label column from a value column. Example: row 3 text is drawn at y = 150 +
            // 90 + 5 = 245.
            const int Margin_Y = 100;
            const int Margin_Y2 = Margin_Y + 50;
            const int Margin_X = 100;
            const int Margin_X2 = 280;
            const int Rectangle_X = 540;
            const int Rectangle_Y = 30;

            Font font = new Font(SystemFonts.DefaultFont.Name, 15, FontStyle.Bold, GraphicsUnit.Point);
            Font font2 = new Font(SystemFonts.DefaultFont.Name, 25, FontStyle.Bold, GraphicsUnit.Point);

            e.Graphics.DrawString("DS-10", font2, Brushes.Black, Margin_X + 3, Margin_Y + 10);

            // The logo is scaled into a 150 by 50 box at x = 500, level with the title above the
            // table.
            Bitmap bitmapLogo = new Bitmap(Resources.IxmetorLogo);
            e.Graphics.DrawImage(bitmapLogo, Margin_X + 400, Margin_Y, 150, 50);

            for (int i = 0; i < 9; i++)
            {
                e.Graphics.DrawLine(Pens.Black, new Point(Margin_X, Margin_Y2 + Rectangle_Y * i), new Point(Margin_X + Rectangle_X, Margin_Y2 + Rectangle_Y * i));
            }
            e.Graphics.DrawLine(Pens.Black, new Point(Margin_X, Margin_Y2), new Point(Margin_X, Margin_Y2 + Rectangle_Y * 8));
            e.Graphics.DrawLine(Pens.Black, new Point(Margin_X + Margin_X2, Margin_Y2), new Point(Margin_X + Margin_X2, Margin_Y2 + Rectangle_Y * 8));
            e.Graphics.DrawLine(Pens.Black, new Point(Margin_X + Rectangle_X, Margin_Y2), new Point(Margin_X + Rectangle_X, Margin_Y2 + Rectangle_Y * 8));

            e.Graphics.DrawString(Resources.ItemT, font, Brushes.Black, Margin_X + 3, Margin_Y2 + 5);
            e.Graphics.DrawString(Resources.Item1, font, Brushes.Black, Margin_X + 3, Margin_Y2 + Rectangle_Y + 5);
            e.Graphics.DrawString(Resources.Item2, font, Brushes.Black, Margin_X + 3, Margin_Y2 + Rectangle_Y * 2 + 5);
            e.Graphics.DrawString(Resources.Item3, font, Brushes.Black, Margin_X + 3, Margin_Y2 + Rectangle_Y * 3 + 5);
            e.Graphics.DrawString(Resources.Item4, font, Brushes.Black, Margin_X + 3, Margin_Y2 + Rectangle_Y * 4 + 5);
            e.Graphics.DrawString(Resources.Item5, font, Brushes.Black, Margin_X + 3, Margin_Y2 + Rectangle_Y * 5 + 5);
            e.Graphics.DrawString(Resources.Item6, font, Brushes.Black, Margin_X + 3, Margin_Y2 + Rectangle_Y * 6 + 5);
            e.Graphics.DrawString(Resources.Item7, font, Brushes.Black, Margin_X + 3, Margin_Y2 + Rectangle_Y * 7 + 5);

            // The header row shows the print time. The value cells read each list row's second
            // sub-item, so every row must have one, which DataLoad adds. A unit string is appended
            // to rows 1 to 3 and a different one to rows 4 to 6.
            e.Graphics.DrawString(DateTime.Now.ToString(), font, Brushes.Black, Margin_X + Margin_X2 + 3, Margin_Y2 + 5);
            e.Graphics.DrawString(DataListView.Items[0].SubItems[1].Text, font, Brushes.Black, Margin_X + Margin_X2 + 3, Margin_Y2 + Rectangle_Y + 5);
            e.Graphics.DrawString(DataListView.Items[1].SubItems[1].Text + Resources.UnitDeg, font, Brushes.Black, Margin_X + Margin_X2 + 3, Margin_Y2 + Rectangle_Y * 2 + 5);
            e.Graphics.DrawString(DataListView.Items[2].SubItems[1].Text + Resources.UnitDeg, font, Brushes.Black, Margin_X + Margin_X2 + 3, Margin_Y2 + Rectangle_Y * 3 + 5);
            e.Graphics.DrawString(DataListView.Items[3].SubItems[1].Text + Resources.UnitDeg, font, Brushes.Black, Margin_X + Margin_X2 + 3, Margin_Y2 + Rectangle_Y * 4 + 5);
            e.Graphics.DrawString(DataListView.Items[4].SubItems[1].Text + Resources.UnitSec, font, Brushes.Black, Margin_X + Margin_X2 + 3, Margin_Y2 + Rectangle_Y * 5 + 5);
            e.Graphics.DrawString(DataListView.Items[5].SubItems[1].Text + Resources.UnitSec, font, Brushes.Black, Margin_X + Margin_X2 + 3, Margin_Y2 + Rectangle_Y * 6 + 5);
            e.Graphics.DrawString(DataListView.Items[6].SubItems[1].Text + Resources.UnitSec, font, Brushes.Black, Margin_X + Margin_X2 + 3, Margin_Y2 + Rectangle_Y * 7 + 5);

        }//Form1_Print

        /// <summary>
        /// [FORM PRINT] ボタン Click Event
        /// フォームイメージを印刷する。
        /// </summary>
        private void buFormPrint_Click(object sender, System.EventArgs e)
        {
            // Needs at least one stored record, the same check as DataSave.
            if ( DS10Constants.GetRcvDataSize() < 1)
            {
                MessageBox.Show(Resources.ErrorMessage2,
                                Resources.ErrorMessage1,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                return;
            }

            if (DS10Constants.IsPrintPreview())
            {
                CapturePrintPreview();
                return;
            }

            // The window is copied before any dialog opens, so the image shows this form without
            // the dialog over it. The bitmap is disposed once the dialog closes, whether or not
            // anything printed.
            memoryImage = CaptureControl(this);
            
            PrintDocument doc = new PrintDocument();
            doc.PrintPage += new PrintPageEventHandler(FormPrint);
            PrintDialog pdlg = new PrintDialog();
            pdlg.Document = doc;
            if (pdlg.ShowDialog() == DialogResult.OK)
            {
                doc.Print();
            }
            memoryImage.Dispose();

        }//20090727

        /// <summary>
        /// print preview
        /// プレビュー印刷
        /// </summary>
        private void CapturePrintPreview()
        {
            // Takes the same capture as buFormPrint_Click but shows it in a maximised preview,
            // with FormPrint drawing the page from the captured image.
            memoryImage = CaptureControl(this);

            PrintDocument doc = new PrintDocument();
            doc.PrintPage += new PrintPageEventHandler(FormPrint);
            PrintPreviewDialog pdlg = new PrintPreviewDialog();
            pdlg.WindowState = FormWindowState.Maximized;

            pdlg.Document = doc;
            if (pdlg.ShowDialog() == DialogResult.OK)
            {
                doc.Print();
            }
            memoryImage.Dispose();

        }

        /// <summary>
        /// フォームイメージ印刷の際のPrintPage Event
        /// </summary>
        private void FormPrint(object sender, PrintPageEventArgs e)
        {
            // Draws a title, a logo at the right edge and the print time, then the captured image
            // from y = 100. The image width is the printable width less 80 on each side. Its
            // height is the bitmap height scaled by that width over the full printable width, so a
            // width of 850 gives 690 and a 600-high image becomes 690 / 850 * 600, about 487.
            const int Gap = 50;
            const int Margin_Y = Gap;
            const int Margin_X = Gap + 30;

            Font font = new Font(SystemFonts.DefaultFont.Name, 25, FontStyle.Bold, GraphicsUnit.Point);
            e.Graphics.DrawString("DS series", font, Brushes.Black, Margin_X + 3, Margin_Y + 10);
            Bitmap bitmapLogo = new Bitmap(Resources.IxmetorLogo);
            e.Graphics.DrawImage(bitmapLogo, (e.Graphics.VisibleClipBounds.Width - Margin_X - 150), Margin_Y, 150, 50);

            Font font2 = new Font(SystemFonts.DefaultFont.Name, 15, FontStyle.Bold, GraphicsUnit.Point);
            e.Graphics.DrawString(DateTime.Now.ToString(), font2, Brushes.Black, Margin_X + 200 + 3, Margin_Y + 20);


            int inResultW = (int)e.Graphics.VisibleClipBounds.Width - (Margin_X * 2);
            int inResultH = (int)((double)inResultW / (double)e.Graphics.VisibleClipBounds.Width * memoryImage.Size.Height);

            e.Graphics.DrawImage(memoryImage, Margin_X, 100, inResultW, inResultH);
            // The fonts and logo bitmap made for this page are disposed here. memoryImage is left
            // for the calling method to dispose.
            font.Dispose();
            font2.Dispose();
            bitmapLogo.Dispose();
        }

        /// <summary>
        /// Captures a form's screen shot.
        /// アクティブウインドウをキャプチャする。
        /// </summary>
        /// <param name="ctrl">Control class</param>
        /// <returns>Screen shot</returns>
        public Bitmap CaptureControl(Control ctrl)
        {
            // Control class graphics object.
            // コントロールクラスのグラフィックスオブジェクト  
            Graphics myGraphics = ctrl.CreateGraphics();

            // Prepare a new Bitmap type object the size of the client area
            //   (it manages the place where an image is put).
            // クライアント部分の大きさで新しくbitmap型のオブジェクトを用意する(イメージをおく場所を確保している)
            Bitmap memoryImage = new Bitmap(ctrl.ClientRectangle.Width, ctrl.ClientRectangle.Height, myGraphics);

            // Used  to make Bitmap the target to make a graphics object.
            // Bitmapを対象としたグラフィックスオブジェクトを作成する
            Graphics memoryGraphics = Graphics.FromImage(memoryImage);

            // Get the graphics object handle. handle of myGraphics
            // myGraphics (ctrlのグラフィックスオブジェクト) のハンドルを取得
            IntPtr dc1 = myGraphics.GetHdc();
            // Get the graphics object handle. handle of memoryGraphics
            // memoryGraphics (bitmapのグラフィックスオブジェクト) のハンドルを取得
            IntPtr dc2 = memoryGraphics.GetHdc();
            // copy
            // コピー
            BitBlt(dc2, 0,0, memoryImage.Width ,memoryImage.Height, dc1, 0, 0, SRCCOPY);

            // Release the handle acquired from myGraphics.
            // myGraphicsから取得したハンドルを解放する。
            myGraphics.ReleaseHdc(dc1);
            // Release the handle acquired from memoryGraphics.
            // memoryGraphicsから取得したハンドルを解放する。
            memoryGraphics.ReleaseHdc(dc2);

            // Release used resources.
            // 使用したリソースの解放
            memoryGraphics.Dispose();
            // Each GetHdc has been matched by ReleaseHdc before its Graphics is disposed. The copy
            // covers the client area only, so the title bar and borders are not in the image, and
            // the caller owns the returned bitmap.
            myGraphics.Dispose();

            // Return a Bitmap type screen shot.
            // キャプチャしたスクリーンショットを返す
            return (memoryImage);
        }

        /// <summary>
        /// 通信エラーメッセージの表示
        /// </summary>
        private void DisplayCommErrMsg(string msg)
        {
            // When called from the reception task the message is sent to the UI thread. Invoke
            // waits until the message box closes, so the task is held until then.
            if (this.InvokeRequired)
            {
                this.Invoke(new DisplayCommErrMsg_Delegate(DisplayCommErrMsg), new object[] { msg });
                return;
            }
            MessageBox.Show(msg);
        }

        #endregion//フォーム・イベント

        #region COMポートの制御

        /// <summary>
        /// DS-10のOpen
        /// </summary>
        private bool DS10Open()
        {
            try
            {
                // Each open replaces the port field with a new SerialPort. If the name is rejected
                // or Open fails, automatic mode returns the result of CommSearch. Manual mode, or
                // a search that finds nothing, shows the port error and returns false.
                port = new SerialPort(mPortName);
                port.BaudRate = 38400;
                port.Parity = System.IO.Ports.Parity.None;
                port.DataBits = 8;
                port.StopBits = System.IO.Ports.StopBits.One;
            }
            catch
            {
                if ( (!DS10Constants.IsCommPortManual()) && (CommSearch()) )
                {
                    return (true);
                }
                DisplayCommErrMsg(Resources.ErrorMessage5);//抜けているのでAdd 2011-02-20
                return (false);
            }
            try
            {
                port.Open();
                if (port.IsOpen)
                {
                    // DTR and RTS are cleared once the port is open.
                    port.DtrEnable = port.RtsEnable = false;//Add 2016-11-18
                }
                return (true);
            }
            catch   //Add 2016-11-18
            {
                if ((!DS10Constants.IsCommPortManual()) && (CommSearch()))
                {
                    return (true);
                }
            }

            DisplayCommErrMsg(Resources.ErrorMessage5);//抜けているのでAdd 2011-02-20
            return (false);
        }

        /// <summary>
        /// Tries each port the system lists, in order, and skips any that fails to open. An open
        /// port gets a 500 ms write timeout and the handshake. The first one that answers non-zero
        /// becomes mPortName and stays open, with SampTime already set by that handshake, while
        /// ports that answer zero are closed. Returns false when no port answers.
        /// </summary>
        private bool CommSearch()
        {
            foreach (string sname in System.IO.Ports.SerialPort.GetPortNames())
            {
                port = new SerialPort(sname);
                port.BaudRate = 38400;
                port.Parity = System.IO.Ports.Parity.None;
                port.DataBits = 8;
                port.StopBits = System.IO.Ports.StopBits.One;
                try
                {
                    port.Open();
                }
                catch
                {
                    continue;
                }

                port.WriteTimeout = 500;

                if (port.IsOpen)
                {
                    //TeraTerm 制御コード
                    //リセットコマンド送信(Start Command "A")
                    if (CommandA() == 0)
                    {
                        port.Close();
                    }
                    else
                    {
                        mPortName = sname;
                        port.DtrEnable = port.RtsEnable = false;
                        return (true);
                    }
                }
            }
            return (false);
        }

        /// <summary>
        /// データの読み込み
        /// </summary>
        /// <param name="sp">Read 先のport　SerialPort</param>
        /// <param name="Res">Read した byte bufeer </param>
        /// <param name="offset">Read した byte buffer の Read 位置</param>
        /// <param name="num">Read する数</param>
        /// <param name="to">時間制限</param>
        /// <returns></returns>
        private bool CommRead(SerialPort sp, ref byte[] Res, int offset, int num, int to)
        {
            // Polls every 10 ms until num bytes are buffered, then reads them into Res at offset.
            // It returns false when the port is closed, the wait passes the timeout in
            // milliseconds, or the stop flag is set while the bytes are still missing.
            if (!port.IsOpen)
            {
                return (false);
            }

            // time acquisition before the start of reception...a. データを受信し始めた前の時間を取得…a。
            DateTime st = DateTime.Now;

            // Keep on performing the loop till a received data size will become num or more at the following while.
            // 次のwhile文で、受信したデータのサイズが、num以上になるまでループを続ける。
            while (sp.BytesToRead < num)
            {
                // When time when the following "current time-a" during transmission processing becomes larger than time(to) set up...night
                // if (次の"現在時刻-a"が、設定した時間(to)より、大きくなったら。
                if ((int)(DateTime.Now - st).TotalMilliseconds > to)
                {
                    return (false);
                }

                // Sleep time 10 to tent while an other threads are operated   //追加
                // 他のスレッドが動作している間に Sleep 時間を10に設定する
                System.Threading.Thread.Sleep(10);

                if (DS10Constants.IsCommPortStop())
                {
                    // Readを終了する
                    return (false);
                }

            }
            sp.Read(Res, offset, num);
            return (true);
        }

        #endregion//COMポートの制御

        #region 共通メソッド
        /// <summary>
        /// Converts a date and time into a string for a file name.
        /// 日時をファイル名用の文字列に変換する。
        /// </summary>
        /// <param name="dt">Date and time</param>
        /// <returns>Date and time string</returns>
        public string DateTimeToString(DateTime dt)
        {
            string st = string.Empty;

            // Only the exact culture name "ja-JP" puts the year first, and every other culture
            // gets month, day and year. Both forms use a 24-hour time with a space between date
            // and time, all in fixed widths.
            if (CultureInfo.CurrentCulture.Name == "ja-JP")
            {
                st = String.Format("{0:d4}{1:d2}{2:d2} {3:d2}{4:d2}{5:d2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            }
            else
            {

                st = String.Format("{0:d2}{1:d2}{2:d4} {3:d2}{4:d2}{5:d2}", dt.Month, dt.Day, dt.Year, dt.Hour, dt.Minute, dt.Second);
            }

            return (st);
        }
        #endregion 共通メソッド

        #region コマンド
        /// <summary>
        /// Sends the standby command to the DS10.
        /// DS10の待機指令を送信する
        /// </summary>
        private int CommandA()
        {
            // Builds a ten-byte frame and replaces bytes 3, 4, 6 and 7 with the digits of the
            // current time in "HHmm" form, so at 14:05 they become '1', '4', '0' and '5'. The
            // reply's tenth byte is then zeroed and the bytes are widened to chars. Six characters
            // from index 4 are parsed as the sampling time.
            DateTime NowTime = DateTime.Now;

            string tmpStr = NowTime.ToString("HHmm");//Add 2011-01-12

            //TeraTerm制御コード
            byte[] rBuf = new byte[10];
            //TeraTerm制御コード [送信]
            byte[] wBuf = new byte[] { 0x3a, 0x41, 0x2D, 0x30, 0x30, 0x2D, 0x30, 0x30, 0x0d, 0x0a };//" : A - 0 0 - 0 0 改行"
            wBuf[3] = (byte)tmpStr[0];//0
            wBuf[4] = (byte)tmpStr[1];//0
            wBuf[6] = (byte)tmpStr[2];//0
            wBuf[7] = (byte)tmpStr[3];//0

            // The port has no been opened.
            // ポートがOpenされていないか。
            try
            {
                port.Write(wBuf, 0, 10);
            }
            catch
            {
                return (0);
            }
            // The reply must be 9 bytes within 500 ms. A write failure, a timeout or Abort, and a
            // reported sampling time of 0 all return 0, and callers that test the result treat all
            // three as no answer.
            if (!CommRead(port, ref rBuf, 0, 9, 500))
            {
                return (0);
            }

            rBuf[9] = 0;
            char[] cbuf = new char[10];
            rBuf.CopyTo(cbuf, 0);
            string str = new string(cbuf);
            // The parsed value is stored in SampTime and in DS10Constants. It is also the return
            // value that callers test against zero.
            SampTime = DS10Constants.getStringToInt(str.Substring(4, 6));
            DS10Constants.SetSamplingTime(SampTime);
            return (SampTime);
        }
        #endregion コマンド
        #region 関数

        /// <summary>
        /// Profile display initialization.
        /// プロファイル表示初期化
        /// </summary>
        private void initProf()
        {
            // Set up the background color of the field MyChart and chart.
            // "MyChart"と"chart"フィールドの背景色を設定します。
            Prof.BackColor = System.Drawing.Color.DarkSlateGray;
            // Sets up the chart area and three series: two lines and one step line, coloured from
            // DS10Constants and none shown in the legend. The last assignments win, so the axes
            // end at X 0 to 300 and Y 0 to 350, with an X interval of 60 and a Y interval of 50.
            this.Prof.ChartAreas[0].BackColor = Color.Transparent;
            this.Prof.ChartAreas[0].InnerPlotPosition.Auto = false;
            this.Prof.ChartAreas[0].InnerPlotPosition.Width = 100;
            this.Prof.ChartAreas[0].InnerPlotPosition.Height = 90;
            this.Prof.ChartAreas[0].InnerPlotPosition.X = 8;
            this.Prof.ChartAreas[0].InnerPlotPosition.Y = 4;

            // Gives both axes the same look: white labels fixed at 8 points, white tick marks, a
            // gray major grid and a dotted gray minor grid.
            Action<Axis> setAxisProperty = (Axis axisInfo) =>
            {
                axisInfo.LabelAutoFitMinFontSize = 8;
                axisInfo.LabelAutoFitMaxFontSize = 8;
                axisInfo.LabelStyle.ForeColor = Color.White;
                axisInfo.TitleForeColor = Color.White;
                axisInfo.MajorGrid.Enabled = true;
                axisInfo.MajorGrid.LineColor = Color.Gray;    // Make the major gridline gray.
                axisInfo.MajorTickMark.LineColor = Color.White;
                axisInfo.MinorGrid.Enabled = true;
                axisInfo.MinorGrid.LineDashStyle = ChartDashStyle.Dot;

                axisInfo.MinorGrid.LineColor = Color.Gray;    // Make the minor gridline gray.
            };

            // Make the axis line white.
            // 軸線を白色に設定します。
            Prof.ChartAreas[0].AxisX.LineColor = Color.White;
            Prof.ChartAreas[0].AxisY.LineColor = Color.White;

            setAxisProperty(Prof.ChartAreas[0].AxisY);
            setAxisProperty(Prof.ChartAreas[0].AxisX);

            Prof.ChartAreas[0].AxisX.MinorGrid.Interval = 10;
            Prof.ChartAreas[0].AxisX.MinorGrid.Enabled = true;

            // Set the Minimum and Maximum value of the value-axis
            // (Y axis) of chart.
            // 目盛最小値/最大値を表示。
            Prof.ChartAreas[0].AxisY.Minimum = 0;
            Prof.ChartAreas[0].AxisY.Maximum = 35;

            // Set the interval of the X axis.
            // グリッド間隔を設定。
            Prof.ChartAreas[0].AxisX.Interval = 60;

            // Set the interval of the Y axis.
            // グリッド間隔を設定。
            Prof.ChartAreas[0].AxisY.Interval = 50;

            Prof.AntiAliasing = AntiAliasingStyles.None;

            // series form.
            // line1
            Series series1 = new Series();
            series1.ChartType = SeriesChartType.Line;
            series1.Color = DS10Constants.PREHEAT_COLOR;
            series1.IsVisibleInLegend = false;
            series1.IsValueShownAsLabel = false;

            // line2
            Series series2 = new Series();
            series2.ChartType = SeriesChartType.Line;
            series2.Color = DS10Constants.SOLDER_COLOR;
            series2.IsVisibleInLegend = false;
            series2.IsValueShownAsLabel = false;

            // line3
            Series series3 = new Series();
            series3.ChartType = SeriesChartType.StepLine;
            series3.Color = DS10Constants.DIP_COLOR;
            series3.IsVisibleInLegend = false;
            series3.IsValueShownAsLabel = false;

            // Replaces the designer's single series, so Series[0] to Series[2] match the three pfd
            // rows that DrawProfile plots.
            Prof.Series.Clear();
            Prof.Series.Add(series1);
            Prof.Series.Add(series2);
            Prof.Series.Add(series3);

            Prof.ChartAreas[0].AxisX.Minimum = 0;
            Prof.ChartAreas[0].AxisX.Maximum = 300;

            Prof.ChartAreas[0].AxisY.Minimum = 0;
            Prof.ChartAreas[0].AxisY.Maximum = 350;

            // Starts the first series with one point whose Y value is 0.
            Prof.Series[0].Points.Add(new double[1]);
        }

        /// <summary>
        /// Draw profiles.
        /// プロファイルの描画
        /// </summary>
        private void DrawProfile()
        {
            // Rebuilds all three series from pfd, with X as the time in seconds, i * SampTime /
            // 1000. Rows 0 and 1 are divided by 10, while row 2 is plotted as it is. MaxTemp
            // tracks only the largest scaled value of rows 0 and 1.
            Prof.Series[0].Points.Clear();
            Prof.Series[1].Points.Clear();
            Prof.Series[2].Points.Clear();

            // A local variable to keep a temperature maximum.
            // 温度の極値保存用のローカル変数
            double MaxTemp = 0;

            for (int i = 0; i < pfdnum; i++)
            {
                Prof.Series[0].Points.AddXY(i * ((double)SampTime / 1000), pfd[0, i] * 0.1);
                Prof.Series[1].Points.AddXY(i * ((double)SampTime / 1000), pfd[1, i] * 0.1);
                Prof.Series[2].Points.AddXY(i * ((double)SampTime / 1000), pfd[2, i]);

                if (MaxTemp < pfd[0, i] * 0.1)
                {
                    MaxTemp = pfd[0, i] * 0.1;
                }

                if (MaxTemp < pfd[1, i] * 0.1)//20090707
                {
                    MaxTemp = pfd[1, i] * 0.1;
                }
            }
            // The X range is rounded up to whole minutes, where 1000 / SampTime is the integer
            // number of samples per second. Example: SampTime 100 and pfdnum 1234 give 123
            // seconds, so the maximum is 120 + 60 = 180. Anything under 60 seconds gets 60.
            if ((pfdnum/(1000/SampTime)) < 60)
            {
                Prof.ChartAreas[0].AxisX.Maximum = 60;
            }
            else
            {
                Prof.ChartAreas[0].AxisX.Maximum = (((pfdnum/(1000/SampTime))/60)*60) +60;
            }
            // The Y maximum is the next multiple of 50 above MaxTemp. For example, 237.5 gives (4
            // + 1) * 50 = 250, and an exact 200 still moves up to 250. Anything below 50 gives 50.
            if ((MaxTemp / 50.0) < 1.0)
            {
                Prof.ChartAreas[0].AxisY.Maximum = 50;
            }
            else
            {
                Prof.ChartAreas[0].AxisY.Maximum = ((int)(MaxTemp / 50.0) + 1) * 50;
            }
        }
        #endregion 関数

        #region 追加 UserCtrl

        /// <summary>
        /// ユーザーコントロール作成
        /// </summary>
        private void MakeUserCtrl()
        {
            // The ini object is registered with DS10Constants before the language is chosen. The
            // thread culture is set before Resources.Version is read for the title. The designer
            // controls and the chart are hidden and the tab control is added in their place. The
            // manual-port flag is on for any ini value other than 0, and the port name is "COM"
            // followed by the stored number.
            mIniFile = new INIFileIO();
            DS10Constants.SetMainUnitIniData(mIniFile);

            SetFirstLang();
            ChangeLang(DS10Constants.OS_LANG);
            SetCtrl(false);

            mCtrl = new TabCtrl_UserControl(this);
            this.Controls.Add(mCtrl);
            Prof.Visible = false;
            this.Text = Resources.Version;

            DS10Constants.GetAnalyzeDataItem().Read();
            if (mIniFile.ReadINIFileINT(INIFileSettings.INI_COMM_MANUAL) == 0)
            {
                DS10Constants.CommPortManualIs(false);
            }
            else
            {
                DS10Constants.CommPortManualIs(true);
            }
            int comNum = mIniFile.ReadINIFileINT(INIFileSettings.INI_COMM_PORT);
            DS10Constants.SetCommNum(comNum);
            DS10Constants.PORT_NAME = "COM" + comNum.ToString();
        }

        /// <summary>
        /// アプリケーション終了
        /// </summary>
        private void ExitApp()
        {
            // Saves the analysis items and then each language, display, graph, port and print
            // setting from DS10Constants, writing each flag as 1 or 0. Write is called last, after
            // every value has been set.
            DS10Constants.GetAnalyzeDataItem().Write();

            mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_LANGUAGE, DS10Constants.OS_LANG);
            mIniFile.WriteINIFileINT(INIFileSettings.INI_JUDGE_NG_DISPLAY, DS10Constants.GetNGDisplay());
           
            //DPGraph 
            mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_AUTO_SCALE, DS10Constants.GetGraphAuto());
            mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_X_MAX, DS10Constants.GetGraphMaxX());
            mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_X_MIN, DS10Constants.GetGraphMinX());
            mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_X_INT, DS10Constants.GetGraphNumX());
            mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_Y_MAX, DS10Constants.GetGraphMaxY());
            mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_Y_MIN, DS10Constants.GetGraphMinY());
            mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_Y_INT, DS10Constants.GetGraphNumY());

            if (DS10Constants.IsCommPortManual())
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_COMM_MANUAL, 1);//ON
            }
            else
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_COMM_MANUAL, 0);//OFF
            }
            mIniFile.WriteINIFileINT(INIFileSettings.INI_COMM_PORT, DS10Constants.GetCommNum());
            if (DS10Constants.IsDecimalPoint())
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_DECIMAL_POINT, 1);
            }
            else
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_DECIMAL_POINT, 0);
            }
            if (DS10Constants.IsPrintPreview())
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_PRINT_PREVIEW, 1);
            }
            else
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_PRINT_PREVIEW, 0);
            }
            if (DS10Constants.IS_DUAL_GRAPH_USE)
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_DUAL_GRAPH_USE, 1);//ON
            }
            else//
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_GRAPH_DUAL_GRAPH_USE, 0);//OFF
            }
            if (DS10Constants.IS_WIN7_BIG_SCREEN)
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_WIN7_MAG, 1);//ON
            }
            else//
            {
                mIniFile.WriteINIFileINT(INIFileSettings.INI_DISPLAY_WIN7_MAG, 0);//OFF
            }

            mIniFile.Write();
        }        

        /// <summary>
        /// メインフォーム初期サイズ設定
        /// </summary>
        private void InitView()
        {

            // Sets the form to its fixed initial size and centres it across the primary screen at
            // the top edge. Example: a 1920-wide screen and a 1000-wide form give Left 460.
            this.Width = DS10Constants.VIEW_SIZE_X;
            this.Height = DS10Constants.VIEW_SIZE_Y;


            int sWidth = Screen.PrimaryScreen.Bounds.Width;//画面の幅

            int targetHeight = this.Height;
            int targetWidth = this.Width;

            int targetLeftPos = (sWidth - targetWidth) / 2;

            //メインフォームの初期表示位置/大きさ
            this.Bounds = new Rectangle(targetLeftPos, 0, targetWidth, targetHeight);

            this.StartPosition = FormStartPosition.Manual;

        }

        /// <summary>
        /// ユーザーコントロール初期化
        /// </summary>
        private void InitUserCtrl()
        {
            // MoveCtrlPos moves the tab control to the top-left corner without resizing it and
            // then has it build its tabs.
            MoveCtrlPos();
            mCtrl.Parent = this;
        }

        private void MoveCtrlPos()
        {
            int tWidth = mCtrl.Width;
            int tHeight = mCtrl.Height;
            int tLeft = 0;
            int tTop = 0;
            mCtrl.Bounds = new Rectangle(tLeft, tTop, tWidth, tHeight);
            mCtrl.MakeTabCtrl();
        }
        #endregion 追加 UserCtrl
        #region 追加 デリゲート
        /// <summary>
        /// [DATA RECEPTION] ボタン
        /// </summary>
        public void DataReceive(object sender, System.EventArgs e)
        {
            // These public methods pass the same sender and arguments to the handlers of the
            // hidden designer buttons.
            DataReceptionBt_Click(sender, e);
        }

        /// <summary>
        /// [EXIT] ボタン
        /// </summary>
        public void AppEnd(object sender, System.EventArgs e)
        {
            EndBt_Click(sender, e);
        }
        /// <summary>
        /// [MEMORY ALL CLEAR]ボタン
        /// </summary>
        public void MemoryUnitDataClear(object sender, System.EventArgs e)
        {
            MemAllClr_Click(sender, e);
        }

        /// <summary>
        /// [DATA SAVE] ボタン
        /// </summary>
        public void MeasureDataSave(object sender, System.EventArgs e)
        {
            DataSave_Click(sender, e);
        }

        /// <summary>
        /// [DATA LOAD] ボタン
        /// </summary>
        public void MeasureDataLoad(object sender, System.EventArgs e)
        {
            DataLoad_Click(sender, e);
        }

        /// <summary>
        /// [DATA PRINT] ボタン
        /// </summary>
        public void DataPrint(object sender, System.EventArgs e)
        {
            buDataPrint_Click(sender, e);
        }

        /// <summary>
        /// [FORM PRINT] ボタン
        /// </summary>
        public void FormPrint(object sender, System.EventArgs e)
        {
            // Shares its name with the page handler. The PrintPageEventHandler built in
            // buFormPrint_Click binds to the PrintPageEventArgs overload, not to this one.
            buFormPrint_Click(sender, e);
        }

        private void SetCtrl(bool bDisp)
        {
            // Shows or hides the seven designer buttons and the list together, and the constructor
            // passes false.
            Button[] dsp =
            {
                DataReceptionBt,
                EndBt,
                MemAllClr,
                DataSave,
                DataLoad,
                buDataPrint,
                buFormPrint
            };

            int cnt = dsp.Length;
            for (int i = 0; i < cnt; i++)
            {
                dsp[i].Visible = bDisp;
            }

            DataListView.Visible = bDisp;
        }

        /// <summary>
        /// TabCtrl_UserControlに渡すデータ
        /// </summary>
        public int Get_pfdnum()
        {
            return pfdnum;
        }

        public ushort[,] Get_pfd()
        {
            // Returns the array itself, so the caller sees the same storage that DataLoad fills
            // and DrawProfile reads.
            return pfd;
        }

        public int Get_SampTime()
        {
            return SampTime;
        }
        #endregion 追加 デリゲート
        #region 追加 ユーザーコントロール

        /// <summary>
        /// ユーザーコントロールの幅をメインフォームに設定
        /// </summary>
        /// <returns></returns>
        public int GetTabCtrlWidth()
        {
            return mCtrl.Width;
        }
        #endregion 追加 ユーザーコントロール
        #region 言語設定
        /// <summary>
        /// 言語切り替え
        /// </summary>
        /// <param name="nLang"></param>
        public void ChangeLang(int nLang)
        {
            // Sets both the format culture and the UI culture of the calling thread. OS_LANG_JP
            // selects Japanese and OS_LANG_CH selects simplified Chinese, and any other value
            // falls back to en-US.
            if (DS10Constants.OS_LANG_JP == nLang)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
            }
            else if (DS10Constants.OS_LANG_CH == nLang)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            }
        }

        private void ReSizeMainForm(int Width, int Height)
        {
            // Passes the new size on to the tab control, and the form's own designer controls are
            // not moved.
            mCtrl.ReSizeMainForm(Width, Height);
        }

        /// <summary>
        /// アプリ起動時にiniファイルに何も保存されていない時だけ
        /// 各国語の初期設定を行う
        /// </summary>
        private void SetFirstLang()
        {
            // Acts only when OS_LANG is above OS_LANG_CH. It picks Japanese or simplified Chinese
            // when the current culture name matches exactly, and English otherwise.
            if (DS10Constants.OS_LANG > DS10Constants.OS_LANG_CH)
            {
                if ("ja-JP" == CultureInfo.CurrentCulture.Name)
                {
                    DS10Constants.OS_LANG = DS10Constants.OS_LANG_JP;//日本語
                }
                else if ("zh-CN" == CultureInfo.CurrentCulture.Name)
                {
                    DS10Constants.OS_LANG = DS10Constants.OS_LANG_CH;//中国語(簡体字)
                }
                else
                {
                    DS10Constants.OS_LANG = DS10Constants.OS_LANG_US;//英語
                }

            }
        }
        #endregion 言語設定
        #region 追加
        /// <summary>
        /// Parses the 36-character summary by fixed columns. Rows 1 to 3 keep the raw
        /// three-character text at columns 12, 16 and 20. Rows 4 to 6 read three digits at 24, 28
        /// and 32 as tenths, so "123" becomes "12.3". Row 0 stays "0" until DataReception writes
        /// the run time there, and unlike ReceiveCommData2 no value check is made.
        /// </summary>
        private bool ReceiveCommData(string line)
        {
            if (line.Length != DS10Constants.COMM_ONE_LINE_SIZE)
            {
                return (false);
            }

            string[] sGetLine = new string[7];
            sGetLine[0] = "0";
            sGetLine[1] = line.Substring(12, 3);
            sGetLine[2] = line.Substring(16, 3);
            sGetLine[3] = line.Substring(20, 3);

            int dip1Time = DS10Constants.getStringToInt(line.Substring(24, 3));
            sGetLine[4] = String.Format("{0:f1}", dip1Time * 0.1);

            int dip2Time = DS10Constants.getStringToInt(line.Substring(28, 3));
            sGetLine[5] = String.Format("{0:f1}", dip2Time * 0.1);

            int totalDipTime = DS10Constants.getStringToInt(line.Substring(32, 3));
            sGetLine[6] = String.Format("{0:f1}", totalDipTime * 0.1);

            DS10Constants.GetAnalyzeDataItem().Item = sGetLine;

            return (true);
        }



        /// <summary>
        /// Formats a received number with one decimal place or none, according to the decimal-point
        /// setting. Example: "245.6" stays "245.6" or becomes "246".
        /// </summary>
        private string CheckDecimalPoint(string rcvStr)
        {
            Double d;
            string st = string.Empty;

            d = DS10Constants.getStringToDouble(rcvStr);

            if (DS10Constants.IsDecimalPoint())
            {
                st = String.Format("{0:f1}", d);
            }
            else
            {
                st = String.Format("{0:f0}", d);
            }
            return st;
        }

        /// <summary>
        /// iniファイルで設定されたデータ数で受信する
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private bool ReceiveCommData2(string line)
        {
            // Parses the 42-character summary. Rows 1 to 3 are five-character fields at 12, 18 and
            // 24 passed through CheckDecimalPoint, and rows 4 to 6 are three-digit tenths at 30,
            // 34 and 38. The items are stored only if CheckRcvData finds a value above zero;
            // otherwise an error is shown and nothing is stored.
            if (line.Length != DS10Constants.COMM_ONE_LINE_SIZE2)
            {
                return (false);
            }

            string[] sGetLine = new string[7];
            sGetLine[0] = "0";
            sGetLine[1] = line.Substring(12, 5);
            sGetLine[1] = CheckDecimalPoint(sGetLine[1]);
            sGetLine[2] = line.Substring(18, 5);
            sGetLine[2] = CheckDecimalPoint(sGetLine[2]);
            sGetLine[3] = line.Substring(24, 5);
            sGetLine[3] = CheckDecimalPoint(sGetLine[3]);

            int dip1Time = DS10Constants.getStringToInt(line.Substring(30, 3));
            sGetLine[4] = String.Format("{0:f1}", dip1Time * 0.1);

            int dip2Time = DS10Constants.getStringToInt(line.Substring(34, 3));
            sGetLine[5] = String.Format("{0:f1}", dip2Time * 0.1);

            int totalDipTime = DS10Constants.getStringToInt(line.Substring(38, 3));
            sGetLine[6] = String.Format("{0:f1}", totalDipTime * 0.1);

            if (!CheckRcvData(sGetLine))
            {
                MessageBox.Show(Resources.ErrorMessage2,
                            Resources.ErrorMessage1,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                return (false);
            }


            DS10Constants.GetAnalyzeDataItem().Item = sGetLine;

            return (true);
        }

        /// <summary>
        /// プロファイルを記録していない場合、正常に受信できていない
        /// 1つでも記録してあれば正常とする
        /// </summary>
        /// <param name="strArray"></param>
        /// <returns></returns>
        private bool CheckRcvData(string[] strArray)
        {
            // Returns true as soon as any element from index 1 onward parses above 0.0, skipping
            // element 0, which holds the run-time placeholder. An empty array, a one-element array
            // or all zeros return false.
            int arrayCnt = strArray.Length;

            const int start_index = 1;

            if (arrayCnt < 1)
            {
                return (false);
            }

            bool bok = false;
            for (int i = start_index; i < arrayCnt; i++)//0はスペース
            {
                if (DS10Constants.getStringToDouble(strArray[i]) > 0.0)
                {
                    bok = true;
                    break;
                }
            }
            return (bok);
        }

        /// <summary>
        /// リストビューの更新
        /// </summary>
        private void UpDateListView()
        {

            // Refreshes the tab control's list, and DataListView itself is not touched here.
            if (mCtrl != null)
            {
                mCtrl.UpDateListView();
            }
        }
        #endregion 追加
    }
}
