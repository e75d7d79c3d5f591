/*
 * Holds the program's shared static state next to fixed layout, color and text constants: display
 * language and font choice, the main and second receive buffers with their sample counts and
 * sampling times, graph axis settings, print, decimal and NG display switches, serial-port
 * progress and stop flags, and the data folder. SetMainUnitIniData loads most of these from an
 * INIFileIO in one pass, so until it runs the getters return the built-in defaults shown here. The
 * buffer and print-chart getters return the one static instance, so every caller reads and writes
 * the same object. Small parsing helpers turn user text into numbers and fall back to zero on bad
 * input.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	public class DS10Constants
	{
		#region 定数
		public const int VIEW_SIZE_X = 1000;
		public const int VIEW_SIZE_Y = 600;

		public const int TAB_CTRL_WIDTH = 400;
		/// <summary>
		/// Tab1_Form places its list below the tab strip at TAB_CTRL_HEIGHT plus twice its 10-pixel
		/// margin, so at y = 50 + 20 = 70.
		/// </summary>
		public const int TAB_CTRL_HEIGHT = 50;

		public const int TAB_WIDTH = 100;
		public const int TAB_HEIGHT = 50;

		public const int LIST_TOP = 0;
		public const int LIST_LEFT = 0;
		/// <summary>
		/// Tab1_Form narrows the list to LIST_WIDTH minus two 10-pixel margins (380) and makes it
		/// LIST_HEIGHT minus 100 tall (180).
		/// </summary>
		public const int LIST_WIDTH = 400;
		public const int LIST_HEIGHT = 280;

		/// <summary>
		/// TAB2_COLOR is the background of the judgment-value control and of its title label.
		/// </summary>
		public readonly static Color TAB1_COLOR = Color.LightGreen;
		public readonly static Color TAB2_COLOR = Color.LightYellow;

		/// <summary>
		/// These series colors are not readonly, so any code can reassign them at run time.
		/// </summary>
		public static Color PREHEAT_COLOR = ColorTranslator.FromHtml("#00FF00");
		public static Color SOLDER_COLOR = ColorTranslator.FromHtml("#00FFFF");
		public static Color DIP_COLOR = ColorTranslator.FromHtml("#FF0000");

		/// <summary>
		/// TAB_SIZE comes after the last tab, so its value 3 equals the number of tabs.
		/// </summary>
		public enum TAB : int
		{
			TAB1 = 0,
			TAB2,
			TAB3,
			TAB_SIZE
		}

		/// <summary>
		/// Series indices 0 to 2 pair with the PREHEAT, SOLDER and DIP colors above.
		/// </summary>
		public static class GraphSeries
		{
			public const int PREHEAT = 0;
			public const int SOLDER = 1;
			public const int DIP = 2;
		}

		public const int COMM_ONE_LINE_SIZE = 36;
		public const int COMM_ONE_LINE_SIZE2 = 42;

		/// <summary>
		/// Codes compared against OS_LANG by GetFontName and by the per-language column widths in
		/// the judgment list.
		/// </summary>
		public const int OS_LANG_US = 0;
		public const int OS_LANG_JP = 1;
		public const int OS_LANG_CH = 2;
		public const int LIST_VIEW_FONT_SIZE = 10;
		public const int CTRL_FONT_SIZE = 10;
		/// <summary>
		/// The Japanese and US settings use the same font name; only the Chinese code selects a
		/// different one.
		/// </summary>
		public const string CTRL_FONT_NAME_JP = "MS UI Gothic";
		public const string CTRL_FONT_NAME_US = "MS UI Gothic";
		public const string CTRL_FONT_NAME_CH = "SimHei";
		/// <summary>
		/// 表示OKNGフォントサイズ
		/// </summary>
		public const int OK_NG_FONT_SIZE = 20;
		/// <summary>
		/// 受信バッファサイズ
		/// </summary>
		public const int RCV_BUFF_SIZE = 512 * 1000;

		// 解析データの区切りキャラクタ
		public const string COMMA = ",";
		public const char CHR_COMMA = ',';
		public const string CRLF = "\r\n";

		// データ保存時の区切りキャラクタ
		public const string ANALYZE_DATA_TITLE = "[Analyze Data]";
		public const string OVEN_DATA_TITLE = "[Oven Data]";
		public const string REFLOW_DATA_TITLE = "[Reflow Data]";

		public const int UNIT_MM = 0;
		public const int UNIT_INCH = 1;
		public const string UNIT_STR_MM = "mm";
		public const string UNIT_STR_INCH = "inch";

		/// <summary>
		/// The judgment list stores these codes as the strings "0", "1" and "2", and
		/// GetRangeTypeStr maps them back to display text.
		/// </summary>
		public const int RANGE_TYPE_PM = 0;
		public const int RANGE_TYPE_MAX = 1;
		public const int RANGE_TYPE_MIN = 2;

		/// <summary>
		/// GRAPH_AUTO is 0, so IsGraphAuto reports automatic scaling whenever GRAPH_AUTO_SCALE
		/// holds 0.
		/// </summary>
		private const int GRAPH_AUTO = 0;
		private const int GRAPH_MANUAL = 1;

		//////////////////////
		///  20230628
		/// <summary>
		/// デュアルグラフ受信バッファ配列
		/// </summary>
		private static ushort[,] RCV_BUFF_DUAL_GRAPH = new ushort[4, RCV_BUFF_SIZE];



		/// <summary>
		/// アナライズ第2データ
		/// </summary>
		private static AnalyzeDataItem ANALYZEDATA_ITEM2 = new AnalyzeDataItem();
		/// <summary>
		/// 受信データ数
		/// </summary>
		private static int RCV_DATA_SIZE_DUAL_GRAPH = 0;
		/// <summary>
		/// 取り込み時間
		/// </summary>
		private static int SAMPLING_TIME_DUAL_GRAPH = 0;

		/// <summary>
		/// オートグラフ表示領域
		/// </summary>
		public static bool IS_DUAL_GRAPH_USE = false;  // 20230622
		/// <summary>
		/// オートグラフ表示領域
		/// </summary>
		public static bool IS_DUAL_GRAPH = false;   // 20230622

		/// <summary>
		/// デュアルグラフ受信バッファ配列
		/// </summary>
		public static ushort[,] GetRcvBuff_DualGraph()
		{
			// Returns the static array itself: four rows of RCV_BUFF_SIZE columns, one row more
			// than the main receive buffer.
			return RCV_BUFF_DUAL_GRAPH;
		}
		/// <summary>
		/// Zeroes all four rows over the full buffer length. It does not reset
		/// RCV_DATA_SIZE_DUAL_GRAPH, so callers that start a new capture must also set the count.
		/// </summary>
		public static void ClearRcvBuff_DualGraph()
		{
			for (int i = 0; i < DS10Constants.RCV_BUFF_SIZE; i++)
			{
				RCV_BUFF_DUAL_GRAPH[0, i] = 0;
				RCV_BUFF_DUAL_GRAPH[1, i] = 0;
				RCV_BUFF_DUAL_GRAPH[2, i] = 0;
				RCV_BUFF_DUAL_GRAPH[3, i] = 0;
			}
		}


		/// <summary>
		/// デュアルグラフアナライズ第2データ
		/// </summary>
		public static AnalyzeDataItem GetAnalyzeDataItem2()
		{
			return ANALYZEDATA_ITEM2;
		}
		public static void SetRcvDataSize_DualGraph(int n)
		{
			DS10Constants.RCV_DATA_SIZE_DUAL_GRAPH = n;
		}
		public static int GetRcvDataSize_DualGraph()
			{
			return DS10Constants.RCV_DATA_SIZE_DUAL_GRAPH;
			}
		public static void SetSamplingTime_DualGraph(int n)
		{
			DS10Constants.SAMPLING_TIME_DUAL_GRAPH = n;
		}
		public static int GetSamplingTime_DualGraph()
		{
			return DS10Constants.SAMPLING_TIME_DUAL_GRAPH;
		}

		/// <summary>
		/// OS言語
		/// </summary>
		public static int OS_LANG = OS_LANG_US;
		/// <summary>
		/// ソフトウェア言語
		/// </summary>
		public static int SOFT_LANG = OS_LANG_US;
		/// <summary>
		/// OS言語取得
		/// </summary>
		public static int GetLang()
		{
			// Returns OS_LANG, the display language read from the INI file, not SOFT_LANG.
			return OS_LANG;
		}
		/// <summary>
		/// フォント名を取得
		/// </summary>
		/// <returns>フォント名</returns>
		public static string GetFontName()
		{
			// Starts from the US font, so any OS_LANG value other than the three known codes still
			// yields a usable font name.
			string fontStr = CTRL_FONT_NAME_US;
			if (OS_LANG_US == OS_LANG)
			{
				fontStr = CTRL_FONT_NAME_US;
			}
			else if (OS_LANG_JP == OS_LANG)
			{
				fontStr = CTRL_FONT_NAME_JP;
			}
			else if (OS_LANG_CH == OS_LANG)
			{
				fontStr = CTRL_FONT_NAME_CH;
			}
			return fontStr;
		}


		/// <summary>
		/// 表示NGフラグ
		/// </summary>
		public static int NG_DISPLAY = 0;
		/// <summary>
		/// NG表示ON
		/// </summary>
		/// <param name="b">ONかOFF</param>
		public static void SetNGDisplay(bool b)
		{
			// The encoding is inverted: true stores 0 and false stores 1, matching isNGDisplay and
			// the raw INI value, where 0 means NG display is on.
			if (b)
			{
				NG_DISPLAY = 0;
			}
			else
			{
				NG_DISPLAY = 1;
			}
		}
		/// <summary>
		/// NG表示があるか判定する。
		/// </summary>
		/// <returns>NG表示があるか判定する。</returns>
		public static bool isNGDisplay()
		{
			if (0 == NG_DISPLAY)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the raw 0/1 code in the same form SetMainUnitIniData reads from the INI file.
		/// </summary>
		public static int GetNGDisplay()
		{
			return NG_DISPLAY;
		}

		/// <summary>
		/// 数値表示制御
		/// </summary>
		private static bool isDecimalPoint = true;
		/// <summary>
		/// 数値表示制御ON
		/// </summary>
		/// <param name="b">ONかOFF</param>
		public static void SetDecimalPoint(bool b)
		{
			isDecimalPoint = b;
		}
		/// <summary>
		/// 数値表示制御があるか判定する。
		/// </summary>
		/// <returns>数値表示制御があるか判定する。</returns>
		public static bool IsDecimalPoint()
		{
			return isDecimalPoint;
		}

		/// <summary>
		/// データファイル保存ルート
		/// </summary>
		private static string FILE_DATA_FOLDER = "C:\\";
		/// <summary>
		/// データファイル保存ルート取得
		/// </summary>
		/// <returns>データファイル保存ルート</returns>
		public static string GetFileDataFolder()
		{
			return FILE_DATA_FOLDER;
		}
		/// <summary>
		/// データファイル保存ルートを設定
		/// </summary>
		/// <param name="folder">データファイル保存ルート</param>
		public static void SetFileDataFolder(string folder)
		{
			FILE_DATA_FOLDER = folder;
		}

		/// <summary>
		/// プリントプレビューON/OFF
		/// </summary>
		private static bool isPrintPreview = false;
		/// <summary>
		/// プリントプレビューをON
		/// </summary>
		/// <param name="b">ONかOFF</param>
		public static void SetPrintPreview(bool b)
		{
			isPrintPreview = b;
		}
		/// <summary>
		/// プリントプレビューがONかOFF判定
		/// </summary>
		/// <returns>プリントプレビューがONかOFF判定</returns>
		public static bool IsPrintPreview()
		{
			return isPrintPreview;
		}

		/// <summary>
		/// メインユニットIniファイルデータをセット
		/// </summary>
		/// <param name="iniFile">メインユニットIniファイルデータ</param>
		public static void SetMainUnitIniData(INIFileIO iniFile)
		{
			// Each INI value overwrites the current setting, so calling this again discards
			// changes made through the setters since the last load.
			FILE_DATA_FOLDER = iniFile.ReadINIFile(INIFileSettings.INI_FILE_DATA_FOLDER);
			// The language code is stored as read. Values outside 0 to 2 fall back to the US font
			// in GetFontName.
			OS_LANG = iniFile.ReadINIFileINT(INIFileSettings.INI_DISPLAY_LANGUAGE);
			NG_DISPLAY = iniFile.ReadINIFileINT(INIFileSettings.INI_JUDGE_NG_DISPLAY);

			// GRAPH_AUTO_SCALE keeps the raw INI integer. Only 0 counts as automatic, so 1 or any
			// other value means manual.
			GRAPH_AUTO_SCALE = iniFile.ReadINIFileINT(INIFileSettings.INI_GRAPH_AUTO_SCALE);
			GRAPH_X_MAX = iniFile.ReadINIFileINT(INIFileSettings.INI_GRAPH_X_MAX);
			// Only the axis maxima are guarded: a maximum of zero or less becomes 300 for X and
			// 350 for Y. The minima and interval counts are taken as read, including 0.
			if (GRAPH_X_MAX <= 0)
			{
				GRAPH_X_MAX = 300;
			}
			GRAPH_X_MIN = iniFile.ReadINIFileINT(INIFileSettings.INI_GRAPH_X_MIN);
			GRAPH_X_NUM = iniFile.ReadINIFileINT(INIFileSettings.INI_GRAPH_X_INT);

			GRAPH_Y_MAX = iniFile.ReadINIFileINT(INIFileSettings.INI_GRAPH_Y_MAX);
			if (GRAPH_Y_MAX <= 0)
			{
				GRAPH_Y_MAX = 350;
			}
			GRAPH_Y_MIN = iniFile.ReadINIFileINT(INIFileSettings.INI_GRAPH_Y_MIN);
			GRAPH_Y_NUM = iniFile.ReadINIFileINT(INIFileSettings.INI_GRAPH_Y_INT);

			// Any nonzero INI value turns the setting on. The same rule applies to print preview,
			// the second graph and the large-screen font below.
			if (iniFile.ReadINIFileINT(INIFileSettings.INI_DISPLAY_DECIMAL_POINT) == 0)
			{
				SetDecimalPoint(false);
			}
			else
			{
				SetDecimalPoint(true);
			}

			if (iniFile.ReadINIFileINT(INIFileSettings.INI_PRINT_PREVIEW) == 0)
			{
				SetPrintPreview(false);
			}
			else
			{
				SetPrintPreview(true);
			}

			// 20230703 Dual on/off
			if (iniFile.ReadINIFileINT(INIFileSettings.INI_GRAPH_DUAL_GRAPH_USE) == 0)
			{
				IS_DUAL_GRAPH_USE = false;
			}
			else
			{
				IS_DUAL_GRAPH_USE = true ;
			}

			// 20231115
			if (iniFile.ReadINIFileINT(INIFileSettings.INI_DISPLAY_WIN7_MAG) == 0)
			{
				// When IS_WIN7_BIG_SCREEN is set, the judgment list switches to
				// WIN7_BIG_SCREEN_FONT_SIZE.
				IS_WIN7_BIG_SCREEN = false;
			}
			else
			{
				IS_WIN7_BIG_SCREEN = true;
			}
		}

		/// <summary>
		/// アナライズデータアイテム
		/// </summary>
		private static AnalyzeDataItem ANALYZEDATA_ITEM = new AnalyzeDataItem();
		/// <summary>
		/// アナライズデータアイテム取得
		/// </summary>
		/// <returns>アナライズデータアイテム</returns>
		public static AnalyzeDataItem GetAnalyzeDataItem()
		{
			return ANALYZEDATA_ITEM;
		}
		/// <summary>
		/// 取り込み時間
		/// </summary>
		private static int SAMPLING_TIME = 0;
		/// <summary>
		/// 取り込み時間をセット
		/// </summary>
		/// <param name="n">取り込み時間</param>
		public static void SetSamplingTime(int n)
		{
			SAMPLING_TIME = n;
		}
		/// <summary>
		/// 取り込み時間を取得。
		/// </summary>
		/// <returns>取り込み時間</returns>
		public static int GetSamplingTime()
		{
			return SAMPLING_TIME;
		}

		/// <summary>
		/// 受信データ数
		/// </summary>
		private static int RCV_DATA_SIZE = 0;
		/// <summary>
		/// 受信データ数をセット
		/// </summary>
		/// <param name="n">受信データ数</param>
		public static void SetRcvDataSize(int n)
		{
			RCV_DATA_SIZE = n;
		}
		/// <summary>
		/// 受信データ数を取得
		/// </summary>
		/// <returns>受信データ数</returns>
		public static int GetRcvDataSize()
		{
			return RCV_DATA_SIZE;
		}

		/// <summary>
		/// 受信バッファ配列
		/// </summary>
		private static ushort[,] RCV_BUFF = new ushort[3, RCV_BUFF_SIZE];
		/// <summary>
		/// 受信バッファ配列
		/// </summary>
		public static ushort[,] GetRcvBuff()
		{
			// Returns the shared three-row array, each row RCV_BUFF_SIZE = 512000 entries long.
			// The valid length is whatever SetRcvDataSize last stored.
			return RCV_BUFF;
		}

		/// <summary>
		/// テンポラリバッファサイズを取得
		/// </summary>
		/// <returns>テンポラリバッファサイズを取得</returns>
		public static int GetTempBuffSize()
		{
			// 512 * 1000 * 16 = 8,192,000.
			return RCV_BUFF_SIZE*16;
		}

		public static string GetRangeTypeStr(string rangeType)
		{
			// Compares against the string forms "1" and "2". Any other text, including "0" or an
			// empty string, yields the plus/minus label.
			if (rangeType.Equals("" + RANGE_TYPE_MAX))
			{
				return Properties.Resources.RANGE_TYPE_MAX_STR;
			}
			else if (rangeType.Equals("" + RANGE_TYPE_MIN))
			{
				return Properties.Resources.RANGE_TYPE_MIN_STR;
			}
			return Properties.Resources.RANGE_TYPE_PM_STR;
		}

		public static string getFormatUnit(int type)
		{
			// Type 1 gives the UnitSec resource in parentheses, and every other value gives
			// UnitDeg.
			string ret = "(" + Properties.Resources.UnitDeg + ")";
			if (type==1)
			{
				ret = "(" + Properties.Resources.UnitSec + ")";
			}
			return ret;
		}

		public static double getStringToDouble(string value)
		{
			// An empty string returns 0.0 directly. Text that double.Parse rejects under the
			// current culture also becomes 0.0 instead of raising.
			if (value.Length<1)
			{
				return 0.0;
			}
			double num;
			try
			{
				num = double.Parse(value);
			}
			catch
			{
				num = 0.0;
			}

			// Rounds to one decimal with halves going away from zero, so "1.25" becomes 1.3 and
			// "-1.25" becomes -1.3.
			return System.Math.Round(num, 1, System.MidpointRounding.AwayFromZero);

		}

		public static int getStringToInt(string value)
		{
			if (value.Length < 1)
			{
				return 0;
			}
			int num;
			try
			{
				// int.Parse accepts only whole numbers, so "3.0" or text that overflows int falls
				// to 0 rather than being rounded.
				num = int.Parse(value);
			}
			catch
			{
				num = 0;
			}
			return num;

		}

		#endregion

		#region グローバル変数等

		/// <summary>
		/// Stays null until SetPrintChart is called. GetPrintChart returns the same Chart object
		/// that was stored.
		/// </summary>
		private static System.Windows.Forms.DataVisualization.Charting.Chart gPrintChrt = null;

		public static void SetPrintChart(System.Windows.Forms.DataVisualization.Charting.Chart chart)
		{
			gPrintChrt = chart;
		}
		public static System.Windows.Forms.DataVisualization.Charting.Chart GetPrintChart()
		{
			return gPrintChrt;
		}

		/// <summary>
		/// オートグラフ制御
		/// </summary>
		private static int GRAPH_AUTO_SCALE = 0;
		/// <summary>
		/// X軸最大値
		/// </summary>
		private static int GRAPH_X_MAX = 300;
		/// <summary>
		/// X軸最小値
		/// </summary>
		private static int GRAPH_X_MIN = 0;
		/// <summary>
		/// X軸領域
		/// </summary>
		private static int GRAPH_X_NUM = 5;
		/// <summary>
		/// Y軸最大値
		/// </summary>
		private static int GRAPH_Y_MAX = 350;
		/// <summary>
		/// Y軸最小値
		/// </summary>
		private static int GRAPH_Y_MIN = 0;
		/// <summary>
		/// Y軸領域
		/// </summary>
		private static int GRAPH_Y_NUM = 5;
		/// <summary>
		/// The manual flag and the port number are plain storage. Nothing here derives PORT_NAME
		/// from them.
		/// </summary>
		private static bool isCommPortManual = false;
		private static int commNum = 0;
		/// <summary>
		/// シリアルポート番号
		/// </summary>
		public static string PORT_NAME = "COM1";
		/// <summary>
		/// プログレスバー値
		/// </summary>
		private static int COMM_PROGRESS_VALUE = 0;
		/// <summary>
		/// 通信中断フラグ
		/// </summary>
		private static bool COMM_PORT_STOP = false;

		/// <summary>
		/// オートグラフON
		/// </summary>
		public static bool IsGraphAuto()
		{
			if (0 == GRAPH_AUTO_SCALE)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// オートグラフ制御取得
		/// </summary>
		/// <returns>オートグラフ制御</returns>
		public static int GetGraphAuto()
		{
			return GRAPH_AUTO_SCALE;
		}
		/// <summary>
		/// オートグラフ制御セット
		/// </summary>
		/// <param name="bAuto">ON/OFF</param>
		public static void SetGraphAuto(bool bAuto)
		{
			if (bAuto)
			{
				GRAPH_AUTO_SCALE = GRAPH_AUTO;
			}
			else
			{
				GRAPH_AUTO_SCALE = GRAPH_MANUAL;
			}
		}

		/// <summary>
		/// X軸最大値取得
		/// </summary>
		/// <returns>X軸最大値取得</returns>
		public static int GetGraphMaxX()
		{
			return GRAPH_X_MAX;
		}
		/// <summary>
		/// X軸最大値セット
		/// </summary>
		/// <param name="n">X軸最大値</param>
		public static void SetGraphMaxX(int n)
		{
			GRAPH_X_MAX = n;
		}

		/// <summary>
		/// X軸最小値取得
		/// </summary>
		/// <returns>X軸最小値取得</returns>
		public static int GetGraphMinX()
		{
			return GRAPH_X_MIN;
		}

		/// <summary>
		/// X軸領域取得
		/// </summary>
		/// <returns>X軸領域取得</returns>
		public static int GetGraphNumX()
		{
			return GRAPH_X_NUM;
		}
		/// <summary>
		/// X軸領域セット
		/// </summary>
		/// <param name="n">X軸領域</param>
		public static void SetGraphNumX(int n)
		{
			GRAPH_X_NUM = n;
		}

		/// <summary>
		/// Y軸最大値取得
		/// </summary>
		/// <returns>Y軸最大値取得</returns>
		public static int GetGraphMaxY()
		{
			return GRAPH_Y_MAX;
		}
		/// <summary>
		/// Y軸最大値セット
		/// </summary>
		/// <param name="n">Y軸最大値</param>
		public static void SetGraphMaxY(int n)
		{
			GRAPH_Y_MAX = n;
		}

		/// <summary>
		/// Y軸最小値取得
		/// </summary>
		/// <returns>Y軸最小値取得</returns>
		public static int GetGraphMinY()
		{
			return GRAPH_Y_MIN;
		}

		/// <summary>
		/// Y軸領域取得
		/// </summary>
		/// <returns>Y軸領域取得</returns>
		public static int GetGraphNumY()
		{
			return GRAPH_Y_NUM;
		}
		/// <summary>
		/// Y軸領域設定
		/// </summary>
		/// <param name="n">Y軸領域</param>
		public static void SetGraphNumY(int n)
		{
			GRAPH_Y_NUM = n;
		}

		/// <summary>
		/// COMポートマニュアル設定
		/// </summary>
		/// <param name="b">マニュアル設定ON</param>
		public static void CommPortManualIs(bool b)
		{
			isCommPortManual = b;
		}
		public static bool IsCommPortManual()
		{
			return isCommPortManual;
		}

		public static void SetCommNum(int n)
		{
			// Values below 1 are clamped to 1, for example 0 or -5 give 1. The field itself still
			// reads 0 until this is first called.
			if (n < 1)
			{
				commNum = 1;
				return;
			}
			commNum = n;
		}
		public static int GetCommNum()
		{
			return commNum;
		}


		/// <summary>
		/// プログレスバー値
		/// </summary>
		/// <param name="n">プログレスバー値</param>
		public static void SetProgressValue(int n)
		{
			COMM_PROGRESS_VALUE = n;
		}
		/// <summary>
		/// プログレスバー値
		/// </summary>
		/// <returns>プログレスバー値</returns>
		public static int GetProgressValue()
		{
			return COMM_PROGRESS_VALUE;
		}

		/// <summary>
		/// 通信中断フラグ
		/// </summary>
		/// <param name="b">通信中断フラグON/OFF</param>
		public static void CommPortStopIs(bool b)
		{
			COMM_PORT_STOP = b;
		}
		/// <summary>
		/// 通信中断フラグ取得
		/// </summary>
		/// <returns>中断フラグ</returns>
		public static bool IsCommPortStop()
		{
			return COMM_PORT_STOP;
		}

		/// <summary>
		/// Drops the first three characters of PORT_NAME, so "COM12" yields "12". Names shorter
		/// than four characters give "1".
		/// </summary>
		public static string GetCommPortNum()
		{
			if (PORT_NAME.Length < 4)
			{
				return "1";
			}
			string num = PORT_NAME.Substring(3, (PORT_NAME.Length - 3));
			if (num.Length < 1)
			{
				return "1";
			}
			return num;
		}

		// 20231115
		public static bool IS_WIN7_BIG_SCREEN = false;
		/// <summary>
		/// Font size used by the judgment list when IS_WIN7_BIG_SCREEN is on, in place of
		/// LIST_VIEW_FONT_SIZE.
		/// </summary>
		public static float WIN7_BIG_SCREEN_FONT_SIZE = 7.0f;
		#endregion

	}

}
