/*
 * Reads and writes single string values in a Windows INI file through the Win32 private
 * profile-string functions, with the file path fixed for each instance.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace DS10
{
	/// <summary>
	/// INI ファイルの読み書きを行うクラス
	/// </summary>
	internal class INIFile
	{
		private string mFilePath;

		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedstring, int nSize, string lpFileName);

		[DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
		private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpstring, string lpFileName);

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="filePath">INI ファイルのパス</param>
		public INIFile(string filePath)
		{
			mFilePath = filePath;
		}

		/// <summary>
		/// セクションとキーで値を読み書きする
		/// </summary>
		public string this[string section, string key]
		{
			get
			{
				// The 256-character buffer limits a returned value to 255 characters because the
				// call needs room for the terminating null. A missing key returns an empty string
				// here, while GetValue returns the caller's default instead.
				StringBuilder sb = new StringBuilder(256);
				GetPrivateProfileString(section, key, string.Empty, sb, sb.Capacity, mFilePath);
				return sb.ToString();
			}
			set
			{
				// Each assignment writes straight to the file, and no value is cached here.
				WritePrivateProfileString(section, key, value, mFilePath);
			}
		}

		/// <summary>
		/// 既定値を指定して値を取得する
		/// </summary>
		public string GetValue(string section, string key, string defaultvalue)
		{
			StringBuilder sb = new StringBuilder(256);
			GetPrivateProfileString(section, key, defaultvalue, sb, sb.Capacity, mFilePath);
			return sb.ToString();
		}
	}
}
