/*
 * Shows five judgement item names as rows of a three-column details ListView that is sized to fill
 * its Tab2_Form parent when the control loads.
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
	public class JudgeListView_UserControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listView1;
		private string[] LIST_ITEM = new string[5];
		/// <summary>
		/// Only the first two widths are used. The third column is created with zero width and is
		/// widened later by InitUserCtrl.
		/// </summary>
		private int[] LIST_WIDTH = new int[3];
		private const int LIST_ITEM_NO = 5;

		public JudgeListView_UserControl()
		{
			// この呼び出しは Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			InitListItem();
		}

		private void InitListItem()
		{
			LIST_ITEM[0] = Properties.Resources.Item2;
			LIST_ITEM[1] = Properties.Resources.Item3;
			LIST_ITEM[2] = Properties.Resources.Item4;
			LIST_ITEM[3] = Properties.Resources.Item5;
			LIST_ITEM[4] = Properties.Resources.Item6;

			LIST_WIDTH[0] = 120;
			LIST_WIDTH[1] = 120;
			LIST_WIDTH[2] = 100;
		}

		/// <summary>
		/// The parent is cast to Tab2_Form, so loading this control under any other parent type
		/// throws.
		/// </summary>
		private void JudgeListView_UserControl_Load(object sender, System.EventArgs e)
		{
			if (this.Parent != null) 
			{
				this.Width = ((Tab2_Form)this.Parent).Width; 
				this.Height = ((Tab2_Form)this.Parent).Height; 
			}
			MakeListView();
		}

		/// <summary>
		/// The columns must already exist, so this is valid only after Load has run MakeListView.
		/// The third column takes the remaining width less 5 pixels: at a width of 332 it gets 332
		/// - 120 - 120 - 5 = 87.
		/// </summary>
		public void InitUserCtrl()
		{
			int p_x = 0;
			int p_y = 0;
			int w = this.Width;
			int h = this.Height;

			listView1.Bounds = new Rectangle(p_x, p_y, w, h);
			int _w = w - listView1.Columns[0].Width - listView1.Columns[1].Width - 5;
			listView1.Columns[2].Width = _w;
		}

		/// <summary>
		/// Columns and rows are appended, not replaced, so a second call would duplicate them.
		/// </summary>
		private void MakeListView()
		{
			// リストビューの指定
			listView1.GridLines = true;
			listView1.Sorting = SortOrder.None;
			listView1.View = View.Details;

			// columns
			listView1.Columns.Add("Title", LIST_WIDTH[0], HorizontalAlignment.Center);
			listView1.Columns.Add("Judgment value", LIST_WIDTH[1], HorizontalAlignment.Center);
			listView1.Columns.Add("Range ", 0, HorizontalAlignment.Center);

			for(int i=0; i<LIST_ITEM_NO; i++){
				listView1.Items.Add(LIST_ITEM[i]);
			}

			//リストビュー サイズ初期化
			int p_x = 0;
			int p_y = 0;
			int w = this.Width;
			int h = this.Height;
			listView1.Bounds = new Rectangle(p_x, p_y, w, h);
		}

		public void UpDateListView()
		{
		}

		private void SetJudgmentValue(ListView listview)
		{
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
			this.listView1.Location = new System.Drawing.Point(12, 9);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(308, 272);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			// 
			// JudgeListView_UserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.listView1);
			this.Name = "JudgeListView_UserControl";
			this.Size = new System.Drawing.Size(332, 304);
			this.Load += new System.EventHandler(this.JudgeListView_UserControl_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
