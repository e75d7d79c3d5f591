using System;
using System.Collections;

namespace DS10
{
	/// <summary>
	/// INI ファイルを扱うクラス
	/// </summary>
	public class INIFileIO
	{
		private System.Collections.ArrayList mIniDataList;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public INIFileIO()
		{
			mIniDataList = new ArrayList();
			// The list is filled here, so ReadINIFile and WriteINIFile can index it as soon as the
			// object exists.
			this.Read();
		}

		/// <summary>
		/// INI ファイル名を取得する
		/// </summary>
		/// <returns>INI ファイル名</returns>
		private string getINIFileName()
		{
			// Personal maps to the user's Documents folder, so each Windows user gets their own
			// file.
			string str = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ixmetor\\DS\\";
			return (str + INIFileSettings.INI_FILE_NAME);
		}

		/// <summary>
		/// INI ファイルを読む
		/// </summary>
		public void Read()
		{
			INIFile mIniFile = new INIFile(this.getINIFileName());
			string str = mIniFile[INIFileSettings.INI_STR[0,0], INIFileSettings.INI_STR[0,1]];
			// Only DATA_FOLDER decides whether the file counts as present. If it is empty, all
			// settings are replaced by defaults and written out, even when other keys exist.
			if (str == string.Empty)
			{
				MakeDefaultList();
				Write();
			}
			else
			{
				mIniDataList.Clear();
				// Keys missing from an existing file come back as empty strings, which the INT and
				// Double readers turn into 0.
				for (int i=0; i<INIFileSettings.INI_DATA_SIZE; i++)
				{
					str = mIniFile[INIFileSettings.INI_STR[i,0], INIFileSettings.INI_STR[i,1]];
					mIniDataList.Add(str);
				}
			}
		}

		/// <summary>
		/// INI ファイルに書き込む
		/// </summary>
		public void Write()
		{
			INIFile mIniFile = new INIFile(this.getINIFileName());
			// After Read the list always holds INI_DATA_SIZE entries, so position i lines up with
			// row i of INI_STR.
			for (int i=0; i<mIniDataList.Count; i++)
			{
				mIniFile[INIFileSettings.INI_STR[i,0], INIFileSettings.INI_STR[i,1]] = (string) mIniDataList[i];
			}
		}

		/// <summary>
		/// INI ファイルに値を設定する
		/// </summary>
		/// <param name="nArrayNum">Settings に対応したインデックス</param>
		/// <param name="value">設定値 文字列</param>
		/// <seealso cref="INIFileIO">Setting</seealso>
		public void WriteINIFile(int nArrayNum, string value)
		{
			// Only the in-memory list changes; nothing reaches the file until Write is called. An
			// index outside 0–16 throws ArgumentOutOfRangeException.
			mIniDataList[nArrayNum] = value;
		}

		/// <summary>
		/// INI ファイルから値を取得する
		/// </summary>
		/// <param name="nArrayNum">Settings に対応したインデックス</param>
		/// <returns>設定値 文字列</returns>
		/// <seealso cref="INIFileIO">Setting</seealso>
		public string ReadINIFile(int nArrayNum)
		{
			return (string) mIniDataList[nArrayNum];
		}

		/// <summary>
		/// デフォルトの INI ファイルを作成する
		/// </summary>
		private void MakeDefaultList()
		{
			mIniDataList.Clear();
			for (int i=0; i<INIFileSettings.INI_DATA_SIZE; i++)
			{
				mIniDataList.Add(INIFileSettings.INI_STR[i,2]);
			}
		}

		/// <summary>
		/// INI ファイルに値を設定する
		/// </summary>
		/// <param name="nArrayNum">Settings に対応したインデックス</param>
		/// <param name="Value">設定値 整数型</param>
		/// <seealso cref="INIFileIO">Setting</seealso>
		public void WriteINIFileINT(int nArrayNum, int Value)
		{
			string str;
			try
			{
				str = string.Format("{0}", Value);
			}
			catch
			{
				str = "0";
			}
			this.WriteINIFile(nArrayNum, str);
		}

		/// <summary>
		/// INI ファイルに値を設定する
		/// </summary>
		/// <param name="nArrayNum">Settings に対応したインデックス</param>
		/// <param name="Value">設定値 実数型</param>
		/// <seealso cref="INIFileIO">Setting</seealso>
		public void WriteINIFileDouble(int nArrayNum, double Value)
		{
			string str;
			try
			{
				// This formats with the current culture, and ReadINIFileDouble parses with it too,
				// so a value written under a comma-decimal culture reads back only under the same
				// kind of culture.
				str = string.Format("{0}", Value);
			}
			catch
			{
				str = "0";
			}
			this.WriteINIFile(nArrayNum, str);
		}

		/// <summary>
		/// INI ファイルから値を取得する
		/// </summary>
		/// <param name="nArrayNum">Settings に対応したインデックス</param>
		/// <returns>設定値 整数型</returns>
		/// <seealso cref="INIFileIO">Setting</seealso>
		public int ReadINIFileINT(int nArrayNum)
		{
			string str = this.ReadINIFile(nArrayNum);

			// Empty and unparsable text both give 0, so a stored 0 cannot be told apart from a
			// missing setting.
			if(str.Length<1){
				return 0;
			}

			int i = 0;
			try
			{
				i = int.Parse(str);
			}
			catch
			{
				i = 0;
			}
			return i;
		}

		/// <summary>
		/// INI ファイルから値を取得する
		/// </summary>
		/// <param name="nArrayNum">Settings に対応したインデックス</param>
		/// <returns>設定値 実数型</returns>
		/// <seealso cref="INIFileIO">Setting</seealso>
		public double ReadINIFileDouble(int nArrayNum)
		{
			string str = this.ReadINIFile(nArrayNum);

			if(str.Length<1){
				return 0;
			}

			double d = 0;
			try
			{
				d = double.Parse(str);
			}
			catch
			{
				d = 0;
			}
			return d;
		}
	}
}
