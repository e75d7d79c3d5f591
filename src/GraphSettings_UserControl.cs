/*
 * Shows a settings panel where the user sets the graph's X and Y axis maximums in two spin boxes
 * and switches the dual-graph option with a check box, with each value read from and written to
 * DS10Constants. The constructor builds the designer controls, then InitCtrl lays them out in
 * code, and then InitNumeric loads the stored maximums before the change handlers are attached.
 * The check box state is loaded later, in the Load handler, and is written back only from its
 * Click handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DS10
{
	/// <summary>
	/// Graph_Settings_UserControl の概要の説明です。
	/// </summary>
	public class GraphSettings_UserControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label_Title1;
		private System.Windows.Forms.Label label_XAxis;
		private System.Windows.Forms.Label label_YAxis;
		private System.Windows.Forms.NumericUpDown numericUpDown_XAxis;
		private System.Windows.Forms.NumericUpDown numericUpDown_YAxis;
		private System.Windows.Forms.CheckBox checkBox_DualGraph;
		public GraphSettings_UserControl()
		{

			// この呼び出しは Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
			// InitCtrl must run after InitializeComponent because it overwrites the bounds, fonts
			// and texts that the designer code applied from resources.
			InitCtrl();
			InitNumeric();

			// The handlers are attached only after InitNumeric has set the starting values, so
			// loading the stored maximums does not fire SetGraphMaxX/SetGraphMaxY. A stored value
			// that is out of range is replaced on screen but is not written back until the user
			// changes the box.
			this.numericUpDown_XAxis.ValueChanged += new System.EventHandler(this.numericUpDown_XAxis_ValueChanged);
			this.numericUpDown_YAxis.ValueChanged += new System.EventHandler(this.numericUpDown_YAxis_ValueChanged);
		}

		private void GraphSettings_UserControl_Load(object sender, System.EventArgs e)
		{
			InitDualGraph();
		}


		/// <summary>
		/// Places every child at absolute pixel positions over three passes: the title strip, then
		/// the two axis rows, then the check box. Each spin box sits 5 pixels right of its label,
		/// so with the 120-pixel English label the X box starts at 10 + 120 + 5 = 135, and at 115
		/// with the 100-pixel Japanese or Chinese label.
		/// </summary>
		private void InitCtrl()
		{

			// font bold
			Font f_r = new Font(DS10Constants.GetFontName(), DS10Constants.CTRL_FONT_SIZE, FontStyle.Bold);
			int p_x = 0;
			int p_y = 0;
			int w = 200;
			int h = 20;

			for(int i=0; i<3; i++){

				// Each pass starts from height 20, and only the axis labels raise it to 22, so the
				// check box in pass 2 is 20 pixels high.
				h = 20;
				if(i==0){
					p_x = 0;
					p_y = 0;
					w = 200;
					h = 20;

					label_Title1.AutoSize = false;
					label_Title1.TextAlign = ContentAlignment.MiddleLeft;
					label_Title1.ForeColor = Color.Black;
					label_Title1.BackColor = DS10Constants.TAB2_COLOR;
					label_Title1.Font = f_r;
					label_Title1.Bounds = new Rectangle(p_x, p_y, w, h);
					label_Title1.Text = Properties.Resources.GraphSettings_Title;
          label_Title1.BorderStyle = BorderStyle.FixedSingle;
				}

        if (i == 1)
        {
          p_x = 10;
					p_y = 40;
          // The check box is hidden in pass 1 and shown again with its final bounds in pass 2.
          checkBox_DualGraph.Visible = false;
        }

        if (i == 1)
        {
          p_x = 10;
					p_y = 40;
					if(DS10Constants.GetLang()==DS10Constants.OS_LANG_JP){
						w = 100;
					}else if(DS10Constants.GetLang()==DS10Constants.OS_LANG_CH){
						w = 100;
					}else{
						w = 120;
					}
					h = 22;

					label_XAxis.AutoSize = false;
					label_XAxis.TextAlign = ContentAlignment.MiddleLeft;
					label_XAxis.ForeColor = Color.Black;
					label_XAxis.BackColor = DS10Constants.TAB2_COLOR;
					label_XAxis.Font = f_r;
					label_XAxis.Bounds = new Rectangle(p_x, p_y, w, h);
					label_XAxis.Text = Properties.Resources.GraphSettings_Msg2;

					p_x = label_XAxis.Bounds.X + label_XAxis.Bounds.Width + 5;
					w = 100;
					h = 20;
					numericUpDown_XAxis.AutoSize = false;
					numericUpDown_XAxis.TextAlign = HorizontalAlignment.Center;
					numericUpDown_XAxis.Font = f_r;
					numericUpDown_XAxis.Bounds = new Rectangle(p_x, p_y, w, h);

					p_x = 10;
					p_y = 70;
					if(DS10Constants.GetLang()==DS10Constants.OS_LANG_JP){
						w = 100;
					}else if(DS10Constants.GetLang()==DS10Constants.OS_LANG_CH){
						w = 100;
					}else{
						w = 120;
					}
					h = 22;

					label_YAxis.AutoSize = false;
					label_YAxis.TextAlign = ContentAlignment.MiddleLeft;
					label_YAxis.ForeColor = Color.Black;
					label_YAxis.BackColor = DS10Constants.TAB2_COLOR;
					label_YAxis.Font = f_r;
					label_YAxis.Bounds = new Rectangle(p_x, p_y, w, h);
					label_YAxis.Text = Properties.Resources.GraphSettings_Msg3;

					p_x = label_YAxis.Bounds.X + label_YAxis.Bounds.Width + 5;
					w = 100;
					h = 20;
					numericUpDown_YAxis.AutoSize = false;
					numericUpDown_YAxis.TextAlign = HorizontalAlignment.Center;
					numericUpDown_YAxis.Font = f_r;
					numericUpDown_YAxis.Bounds = new Rectangle(p_x, p_y, w, h);
				}

				if(i==2){

					checkBox_DualGraph.AutoSize = false;
					checkBox_DualGraph.TextAlign = ContentAlignment.MiddleLeft;
					checkBox_DualGraph.Font = f_r;
					checkBox_DualGraph.Visible = true;

					p_x = 10;
					p_y = 100;
					w = 200;
					// Placed at y = 100, one 30-pixel step below the Y row at 70, which sits 30
					// pixels below the X row at 40.
					checkBox_DualGraph.SetBounds(p_x, p_y, w, h);
					checkBox_DualGraph.Text = Properties.Resources.GraphSettings_Msg4;
				}
			}
		}

		/// <summary>
		/// Minimum and Maximum are set before Value because NumericUpDown throws when Value falls
		/// outside that range, and the check on the stored value guards the same rule. A stored X
		/// maximum of 900 shows as 300. A stored 250 is in range and is shown unchanged; the up
		/// arrow then adds 60 to make 310, and 580 + 60 is clamped to 600.
		/// </summary>
		private void InitNumeric()
		{
			int val = 0;
			numericUpDown_XAxis.Minimum = 60;
			numericUpDown_XAxis.Maximum = 600;
			numericUpDown_XAxis.Increment = 60;
			val = DS10Constants.GetGraphMaxX();
			if(60 <= val && val <= 600){
				numericUpDown_XAxis.Value = DS10Constants.GetGraphMaxX();
			}else{ // デフォルト
				numericUpDown_XAxis.Value = 300;
			}

			// The Y box follows the same rule with a 50 to 350 range, steps of 50 and a fallback
			// of 350.
			numericUpDown_YAxis.Minimum = 50;
			numericUpDown_YAxis.Maximum = 350;
			numericUpDown_YAxis.Increment = 50;
			val = DS10Constants.GetGraphMaxY();
			if(50 <= val && val <= 350){
				numericUpDown_YAxis.Value = DS10Constants.GetGraphMaxY();
			}else{ // デフォルト
				numericUpDown_YAxis.Value = 350;
			}
		}

		/// <summary>
		/// Once the constructor has attached this handler, it stores the box's decimal value cast
		/// to int.
		/// </summary>
		private void numericUpDown_XAxis_ValueChanged(object sender, System.EventArgs e)
		{
			NumericUpDown numeric = (NumericUpDown)sender;
			DS10Constants.SetGraphMaxX((int)numeric.Value);
		}

		private void numericUpDown_YAxis_ValueChanged(object sender, System.EventArgs e)
		{
			NumericUpDown numeric = (NumericUpDown)sender;
			DS10Constants.SetGraphMaxY((int)numeric.Value);
		}

		private void InitDualGraph()
		{
			if(DS10Constants.IS_DUAL_GRAPH_USE){
				this.checkBox_DualGraph.Checked = true;
			}else{
				this.checkBox_DualGraph.Checked = false;
			}
		}

		/// <summary>
		/// Because this uses Click and not CheckedChanged, setting Checked in InitDualGraph does
		/// not write the setting back. When Click is raised, the box has already toggled, so
		/// Checked holds the new state.
		/// </summary>
		private void checkBox_DualGraph_Click(object sender, System.EventArgs e)
		{
			if(this.checkBox_DualGraph.Checked){
				DS10Constants.IS_DUAL_GRAPH_USE = true;
			}else{
				DS10Constants.IS_DUAL_GRAPH_USE = false;
			}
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
		private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphSettings_UserControl));
      this.label_Title1 = new System.Windows.Forms.Label();
      this.label_XAxis = new System.Windows.Forms.Label();
      this.label_YAxis = new System.Windows.Forms.Label();
      this.numericUpDown_XAxis = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown_YAxis = new System.Windows.Forms.NumericUpDown();
      this.checkBox_DualGraph = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_XAxis)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_YAxis)).BeginInit();
      this.SuspendLayout();
      // 
      // label_Title1
      // 
      resources.ApplyResources(this.label_Title1, "label_Title1");
      this.label_Title1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.label_Title1.Name = "label_Title1";
      // 
      // label_XAxis
      // 
      resources.ApplyResources(this.label_XAxis, "label_XAxis");
      this.label_XAxis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.label_XAxis.Name = "label_XAxis";
      // 
      // label_YAxis
      // 
      resources.ApplyResources(this.label_YAxis, "label_YAxis");
      this.label_YAxis.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.label_YAxis.Name = "label_YAxis";
      // 
      // numericUpDown_XAxis
      // 
      resources.ApplyResources(this.numericUpDown_XAxis, "numericUpDown_XAxis");
      this.numericUpDown_XAxis.Name = "numericUpDown_XAxis";
      this.numericUpDown_XAxis.TabStop = false;
      // 
      // numericUpDown_YAxis
      // 
      resources.ApplyResources(this.numericUpDown_YAxis, "numericUpDown_YAxis");
      this.numericUpDown_YAxis.Name = "numericUpDown_YAxis";
      this.numericUpDown_YAxis.TabStop = false;
      // 
      // checkBox_DualGraph
      // 
      resources.ApplyResources(this.checkBox_DualGraph, "checkBox_DualGraph");
      this.checkBox_DualGraph.Name = "checkBox_DualGraph";
      this.checkBox_DualGraph.TabStop = false;
      this.checkBox_DualGraph.UseVisualStyleBackColor = true;
      this.checkBox_DualGraph.Click += new System.EventHandler(this.checkBox_DualGraph_Click);
      // 
      // GraphSettings_UserControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Controls.Add(this.checkBox_DualGraph);
      this.Controls.Add(this.numericUpDown_YAxis);
      this.Controls.Add(this.numericUpDown_XAxis);
      this.Controls.Add(this.label_YAxis);
      this.Controls.Add(this.label_XAxis);
      this.Controls.Add(this.label_Title1);
      this.Name = "GraphSettings_UserControl";
      this.Load += new System.EventHandler(this.GraphSettings_UserControl_Load);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_XAxis)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_YAxis)).EndInit();
      this.ResumeLayout(false);

		}
		#endregion
	}
}
