using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// Settings page: judgement values and graph settings, below the tab strip.
	/// </summary>
	public class Tab2_Form : System.Windows.Forms.Form
	{
		private SetJudgmentValue_UserControl mJudgmentValue;
		private GraphSettings_UserControl mGraphSettings;
		private System.ComponentModel.IContainer components = null;

		public Tab2_Form()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			MakeUserCtrl();
		}

		/// <summary>
		/// Layout comes before the child controls are initialised; this runs once the page has been shown.
		/// </summary>
		public void InitUserCtrl()
		{
			MoveCtrlPos();

			// Values read from a data file since the last visit show here.
			mJudgmentValue.UpDateListView();
			mJudgmentValue.UpdateListViewSize(mJudgmentValue.Width - 20, mJudgmentValue.Height);
		}

		private void MakeUserCtrl()
		{
			mJudgmentValue = new SetJudgmentValue_UserControl();
			this.Controls.Add(mJudgmentValue);

			mGraphSettings = new GraphSettings_UserControl();
			this.Controls.Add(mGraphSettings);
		}

		private void MoveCtrlPos()
		{
			int xPos = 10;
			int space = 20;
			// Everything starts below the tab strip.
			int yPos = DS10Constants.TAB_CTRL_HEIGHT + space;
			int width = 580;
			int height = 160;

			// judgement values
			mJudgmentValue.Bounds = new Rectangle(xPos, yPos, width, height);

			// graph settings
			yPos += height + space;
			mGraphSettings.Bounds = new Rectangle(xPos, yPos, 300, 140);
		}

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Tab2_Form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = DS10Constants.TAB2_COLOR;
			this.ClientSize = new System.Drawing.Size(324, 158);
			this.Name = "Tab2_Form";
			this.Text = "Tab2_Form";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
