/*
 * Shows measurement results in a three-column details ListView with seven fixed rows, each holding
 * a label, a value and a range text. Load sizes the control to its Tab1_Form parent and builds the
 * columns and labelled rows. UpDateListView then rebuilds the rows from the analysis item held by
 * DS10Constants, formatting and judging each value, and UpdateListViewSize fits the last column
 * and the control height to the parent. Users cannot drag the column widths.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DS10
{
	/// <summary>
	/// ユーザーコントロールの概要の説明です。
	/// </summary>
	public class MeasureListView_UserControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listView1;
		private string[] LIST_ITEM = new string[7];
		private int[] LIST_WIDTH = new int[3];
		private const int LIST_ITEM_NO = 7;

		public MeasureListView_UserControl()
		{
			// この呼び出しは Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			InitListItem();
		}

		private void MeasureListView_UserControl_Load(object sender, EventArgs e)
		{
			if (this.Parent != null) 
			{
				this.Width = ((Tab1_Form)this.Parent).Width; 
				this.Height = ((Tab1_Form)this.Parent).Height; 
			}
			MakeListView();
		}

		public void InitUserCtrl()
		{
			int  p_x = 0;
			int  p_y = 0;
			int  w = this.Width;
			int  h = this.Height;

			listView1.Bounds = new Rectangle(p_x, p_y, w, h);
		}

		private void MakeListView()
		{
			// リストビューの指定
			listView1.GridLines = true;
			listView1.Sorting = SortOrder.None;
			listView1.View = View.Details;

			// columns
			listView1.Columns.Add(Properties.Resources.MeasureListView_ListTitle1, LIST_WIDTH[0], HorizontalAlignment.Center);
			listView1.Columns.Add(Properties.Resources.MeasureListView_ListTitle2, LIST_WIDTH[1], HorizontalAlignment.Center);
			listView1.Columns.Add(Properties.Resources.MeasureListView_ListTitle3, LIST_WIDTH[2], HorizontalAlignment.Center);

			for(int i=0; i<LIST_ITEM_NO; i++){
				listView1.Items.Add(LIST_ITEM[i]);
			}

			//リストビュー サイズ初期化
			int p_x = 0;
			int p_y = 0;
			int w = this.Width;
			int h = this.Height;
			listView1.Bounds = new Rectangle(p_x, p_y, w, h);

			// When the big-screen flag is set, its font size replaces the regular list font.
			Font f_r = new Font(DS10Constants.GetFontName(), DS10Constants.LIST_VIEW_FONT_SIZE, FontStyle.Regular);
			listView1.Font = f_r;
			if(DS10Constants.IS_WIN7_BIG_SCREEN){
				listView1.Font = new Font(DS10Constants.GetFontName(), DS10Constants.WIN7_BIG_SCREEN_FONT_SIZE);
			}
		}

		/// <summary>
		/// This must run after MakeListView has created the columns. Each row is re-added with only
		/// its label, and the value and range are then added as sub-items 1 and 2.
		/// </summary>
		public void UpDateListView()
		{
			// Itemをクリア
			if(this.listView1.Items.Count>0){
				this.listView1.Items.Clear();
			}

			for(int i=0; i<LIST_ITEM_NO; i++){
				listView1.Items.Add(LIST_ITEM[i]);
			}
			// 解析結果構造体
      AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
			// 判定ビットマップ用変数
			bool[] judge = {true, false, false, false, false, false, true};
			// データとインデックス
			int[] ITEM_INDEX = {-1, 0, 1, 2, 3, 4, -1};
			// Rows 1 to 5 map to judgement indexes 0 to 4 and are judged. Rows 0 and 6 have index
			// -1 and keep their preset true value, so they are never coloured red.
			for(int i=0; i<LIST_ITEM_NO; i++) {
			
				// The formatted text replaces the stored item text before judging, so IsJudgement
				// receives the rounded value when decimal-point display is on.
				item.Item[i] = GetFormatString(i, item.Item[i]); // モードによって文字変更
				if(ITEM_INDEX[i] >= 0) {
					// ↓判定
					judge[i] = item.IsJudgement(ITEM_INDEX[i], item.Item[i]);
				}
				// 解析結果とある場合はアイテム追加
				listView1.Items[i].SubItems.Add(item.Item[i]);
				// NG は赤色で表示
				if(!judge[i] && DS10Constants.isNGDisplay()) {
					// Sub-item colours take effect only after the row stops using the item's own
					// style for its sub-items.
					listView1.Items[i].UseItemStyleForSubItems = false;
					listView1.Items[i].SubItems[1].ForeColor = Color.Red;
				}
			}

			// 判定値取得
			System.Collections.ArrayList judgeList = new System.Collections.ArrayList();
			item.GetJudgementRange(judgeList);
			listView1.Items[0].SubItems.Add("---");
			// Each judgement range goes into row i + 1, so five ranges fill rows 1 to 5 beside
			// their judged values.
			for(int i=0; i<judgeList.Count; i++) {
				listView1.Items[i+1].SubItems.Add(judgeList[i].ToString());
			}
			// 総合判定はなし
			listView1.Items[6].SubItems.Add("---");
		}

		/// <summary>
		/// Rounds values only in rows 1 to 3 and only when the decimal-point setting is on, so a
		/// value that parses to 12.36 is shown as 12.4. Values in the other rows pass through
		/// unchanged.
		/// </summary>
		private string GetFormatString(int index, string str)
		{
			if(DS10Constants.IsDecimalPoint() && 0 < index && index < 4){
				double d = DS10Constants.getStringToDouble(str);
				return string.Format("{0:F1}", d);
			}
      return str;
		}

		private void InitListItem()
		{
			// リストビュー
			LIST_ITEM[0] = Properties.Resources.Item1 + DS10Constants.getFormatUnit(1);
			LIST_ITEM[1] = Properties.Resources.Item2 + DS10Constants.getFormatUnit(0);
			LIST_ITEM[2] = Properties.Resources.Item3 + DS10Constants.getFormatUnit(0);
			LIST_ITEM[3] = Properties.Resources.Item4 + DS10Constants.getFormatUnit(0);
			LIST_ITEM[4] = Properties.Resources.Item5 + DS10Constants.getFormatUnit(1);
			LIST_ITEM[5] = Properties.Resources.Item6 + DS10Constants.getFormatUnit(1);
			LIST_ITEM[6] = Properties.Resources.Item7 + DS10Constants.getFormatUnit(1);

			// width
			if(DS10Constants.GetLang()==DS10Constants.OS_LANG_JP){
				LIST_WIDTH[0] = 180;
				LIST_WIDTH[1] = 100;
				// A width of -1 makes the ListView size the column to its longest entry, until
				// UpdateListViewSize gives it a fixed width.
				LIST_WIDTH[2] = -1;
			}else if(DS10Constants.GetLang()==DS10Constants.OS_LANG_CH){
				LIST_WIDTH[0] = 180;
				LIST_WIDTH[1] = 100;
				LIST_WIDTH[2] = -1;
			}else{
				LIST_WIDTH[0] = 205;
				LIST_WIDTH[1] = 85;
				LIST_WIDTH[2] = -1;
			}
		}

		/// <summary>
		/// Cancelling the change and restoring the current width keeps every column at the width
		/// set in code.
		/// </summary>
		private void listView1_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
		{
			e.NewWidth = listView1.Columns[e.ColumnIndex].Width;
			e.Cancel = true;
		}

		/// <summary>
		/// Does nothing until the parent width is positive and Load has created the three columns.
		/// The last column gets the width the first two leave, so with widths of 205 and 85 and a
		/// parent 400 wide it gets 110. The height is the sum of the row heights plus a fixed 28,
		/// so seven 17-pixel rows give 147.
		/// </summary>
		public void UpdateListViewSize(int parentWidth, int parentHeight)
		{
			if(parentWidth <= 0){
				return;
			}

			if(listView1.Columns.Count<3){
				return;
			}

			LIST_WIDTH[2] = parentWidth - (LIST_WIDTH[0] + LIST_WIDTH[1]);
			listView1.Columns[2].Width = LIST_WIDTH[2];

			// item Height取得
			int itmH = 0;
			int item_num = this.listView1.Items.Count;
			for(int i=0;i<item_num;i++) {
				itmH = itmH + this.listView1.Items[i].Bounds.Height;
			}

			int count = 28;
			this.Height = itmH + count; // ボーダースペース移動分
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listView1.Location = new System.Drawing.Point(11, 15);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(203, 131);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView1_ColumnWidthChanging);
			// 
			// MeasureListView_UserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.listView1);
			this.Name = "MeasureListView_UserControl";
			this.Size = new System.Drawing.Size(231, 167);
			this.Load += new System.EventHandler(this.MeasureListView_UserControl_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
