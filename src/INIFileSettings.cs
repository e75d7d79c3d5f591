/*
 * Defines the layout of the settings INI file. Each row of INI_STR holds a section, a key and the
 * default text, and each INI_ constant is the row index of one setting, which INIFileIO uses to
 * address its value list.
 */
namespace DS10
{
	/// <summary>
	/// INIFileのSettings
	/// </summary>
	internal class INIFileSettings
	{

		public const string INI_FILE_NAME = "DS-10.ini";

		/// <summary>
		/// This must equal the number of rows in INI_STR, because INIFileIO reads and fills this
		/// many entries by row index.
		/// </summary>
		public const int INI_DATA_SIZE = 17; // データ数

		public const int INI_FILE_DATA_FOLDER = 0;
		public const int INI_MAIN_UNIT_COM_PORT = 1;
		public const int INI_DISPLAY_LANGUAGE = 2;
		public const int INI_JUDGE_NG_DISPLAY = 3;
		public const int INI_GRAPH_AUTO_SCALE = 4;
		public const int INI_GRAPH_X_MAX = 5;
		public const int INI_GRAPH_X_MIN = 6;
		public const int INI_GRAPH_X_INT = 7;
		public const int INI_GRAPH_Y_MAX = 8;
		public const int INI_GRAPH_Y_MIN = 9;
		public const int INI_GRAPH_Y_INT = 10;
		public const int INI_COMM_MANUAL = 11;
		public const int INI_COMM_PORT   = 12;
		public const int INI_DISPLAY_DECIMAL_POINT = 13;
		public const int INI_PRINT_PREVIEW = 14;
		public const int INI_GRAPH_DUAL_GRAPH_USE = 15;
		public const int INI_DISPLAY_WIN7_MAG = 16;

		public INIFileSettings()
		{
		}

		/// <summary>
		/// INIFileIO treats an empty value in row 0 as a missing file and then writes every default
		/// from column 2. The X and Y maximum defaults of 300 and 350 match the fallbacks in the
		/// graph settings control.
		/// </summary>
		public static string[,] INI_STR = {
											{"FILE", "DATA_FOLDER", "C:\\DS10\\Data"},
											{"MAIN_UNIT", "COM_PORT", "1"},
											{"DISPLAY", "LANGUAGE", "10"},
											{"JUDGE", "NG_DISPLAY", "0"},
											{"GRAPH", "AUTO_SCALE", "0"},
											{"GRAPH", "X_MAX", "300"},
											{"GRAPH", "X_MIN", "0"},
											{"GRAPH", "X_INT", "10"},
											{"GRAPH", "Y_MAX", "350"},
											{"GRAPH", "Y_MIN", "0"},
											{"GRAPH", "Y_INT", "10"},
											{"COMM", "MANUAL", "0"},
											{"COMM", "PORT", "0"},
											{"DISPLAY", "DECIMAL_POINT", "1"},
											{"PRINT", "PREVIEW", "0"},
											{"GRAPH", "DUAL_GRAPH_USE", "0"},
											{"DISPLAY", "WIN7_MAG", "0"}
										  };

	}
}
