/*
 * Builds the first tab's page from a measurement list, a control panel, a main graph and a second
 * graph. The constructor creates all four controls. The Load handler and InitUserCtrl lay them
 * out, with both graphs to the right of the width reported by MainForm.GetTabCtrlWidth, and the
 * second graph hidden in the lower half. StartDualGraph(bool) splits the height between the two
 * graphs or gives it all back to the main graph. The public event-style methods pass their
 * arguments unchanged to the same-named methods on the parent, and the Get_ methods read the
 * receive buffers, counts and sampling times kept in DS10Constants. Every cast of Parent to
 * MainForm requires this form to sit inside a MainForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
	/// <summary>
	/// Tab1_Form の概要の説明です。
	/// </summary>
	public class Tab1_Form : System.Windows.Forms.Form
	{

		private Graph_UserControl mDualGraph;

		private MeasureListView_UserControl mMeasureList;
		private CtrlPanel_UserControl mCtrlPanel;
		private Graph_UserControl mGraph;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;

		public void DataReceive(object sender, System.EventArgs e)
		{
			((MainForm)this.Parent).DataReceive(sender, e);
		}
		public void AppEnd(object sender, System.EventArgs e)
		{
			((MainForm)this.Parent).AppEnd(sender, e);
		}

		public void MemoryUnitDataClear(object sender, System.EventArgs e)
		{                                    
			((MainForm)this.Parent).MemoryUnitDataClear(sender, e);
		}

		public void MeasureDataSave(object sender, System.EventArgs e)
		{
			((MainForm)this.Parent).MeasureDataSave(sender, e);
		}

		public void DataPrint(object sender, System.EventArgs e)
		{
			((MainForm)this.Parent).DataPrint(sender, e);
		}

		public void FormPrint(object sender, System.EventArgs e)
		{
			((MainForm)this.Parent).FormPrint(sender, e);
		}

		private void MakeDualGraph()
		{
			// Built with argument 1, while the main graph in MakeUserCtrl uses 0.
			mDualGraph = new Graph_UserControl(1);
			this.Controls.Add(mDualGraph);
		}

		private void MoveDualGraphPos()
        {
			int w, h, x, y;
			// The second graph takes the lower half, starting at y = Height / 2, with the same
			// width and x as the main graph.
			h = this.Height / 2;
			w = ((MainForm)this.Parent).ClientSize.Width - mMeasureList.Width;

			y = h;
			x = ((MainForm)this.Parent).GetTabCtrlWidth();

			mDualGraph.SetBounds(x, y, w, h);
			mDualGraph.BorderStyle = BorderStyle.None;
			// Stays hidden until StartDualGraph(true) shows it.
			mDualGraph.Visible = false;
		}

		public void StartDualGraph(bool bStart)
		{
			int w, h, x, y;
			h = this.Height / 2;
			w = ((MainForm)this.Parent).ClientSize.Width - mMeasureList.Width;

			y = h;
			x = ((MainForm)this.Parent).GetTabCtrlWidth();

			mDualGraph.SetBounds(x, y, w, h);
			mDualGraph.BorderStyle = BorderStyle.Fixed3D;       

			y = 0;

            // When true, the main graph shrinks to the top half and the second graph rescales.
            // When false, the main graph gets the full height back.
            if (bStart)
            {
				mDualGraph.Visible = true;
				mGraph.SetBounds(x, y, w, h);

				mDualGraph.UpDate_DualGraph_Scale();
			}
			else
			{
				mDualGraph.Visible = false;
				h = this.Height;
				mGraph.SetBounds(x, y, w, h);
			}
		}

		public void DisplayDualGraph()
		{
			mDualGraph.UpDate_DualGraph();
		}

		public double GetGraphXMax()
        {
			return mGraph.GetGraphXMax();
		}

		public double GetGraphXMin()
		{
			return mGraph.GetGraphXMin();
		}

		public double GetGraphYMax()
		{
			return mGraph.GetGraphYMax();
		}

		public double GetGraphYMin()
		{
			return mGraph.GetGraphYMin();
		}

		public void StartDualGraph()
        {
			// This overload takes no flag and only hands the request to the control panel.
			mCtrlPanel.StartDualGraph();
		}

		public Tab1_Form()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			MakeUserCtrl();
		}

		private void Tab1_Form_Load(object sender, System.EventArgs e)
		{
    		// Layout runs on Load because MoveCtrlPos reads Parent and its ClientSize, which are
    		// available only once the form is placed.
    		MoveCtrlPos();
		}



		public void InitUserCtrl()
		{
			MoveCtrlPos();

			mMeasureList.InitUserCtrl();
			mCtrlPanel.InitUserCtrl();
			mGraph.InitUserCtrl();
		}

		private void MakeUserCtrl()
		{
			mMeasureList = new MeasureListView_UserControl();
			this.Controls.Add(mMeasureList);

			mCtrlPanel = new CtrlPanel_UserControl();
			this.Controls.Add(mCtrlPanel);

			mGraph = new Graph_UserControl(0);
			this.Controls.Add(mGraph);

			MakeDualGraph();
		}
		private void MoveCtrlPos()
		{
		    int xPos = 10;
		    int space = 40;
		    int listMargin = 100;
		    // With the shared constants this gives a 380 by 180 list at x = 10, y = 70.
		    int width = DS10Constants.LIST_WIDTH - 2 * xPos;
		    int height = DS10Constants.LIST_HEIGHT - listMargin;
		    int yPos = DS10Constants.TAB_CTRL_HEIGHT + 2 * xPos;

		    // list
		    mMeasureList.Bounds = new Rectangle(xPos, yPos, width, height);
		    mMeasureList.UpdateListViewSize(width, height);

		    // control panel
		    height = 230;
		    // Uses the list's actual Height after UpdateListViewSize has resized it, so the panel
		    // sits 40 pixels below the list.
		    yPos += mMeasureList.Height + space;
		    mCtrlPanel.Bounds = new Rectangle(xPos, yPos, width, height);
		    mCtrlPanel.BorderStyle = BorderStyle.FixedSingle;

		    // Graph
		    int xleft;
		    // The graph fills the parent's client width minus the list width, offset to the right
		    // of the tab control.
		    width = this.Parent.ClientSize.Width - mMeasureList.Width;
		    height = this.Height;
		    xleft = ((MainForm)this.Parent).GetTabCtrlWidth();
		    yPos = 0;
		    mGraph.Bounds = new Rectangle(xleft, yPos, width, height);
		    mGraph.BorderStyle = BorderStyle.None;

		    // Runs after the list is sized because the second graph's width is derived from
		    // mMeasureList.Width.
		    MoveDualGraphPos();

		}

		public void UpDateListView()
		{
			mMeasureList.UpDateListView();
			mGraph.UpDateListView();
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
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(29, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "Tab_Form1";
			// 
			// Tab1_Form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 158);
			this.Controls.Add(this.label1);
			this.Name = "Tab1_Form";
			this.Text = "Tab1_Form";
			this.Load += new System.EventHandler(this.Tab1_Form_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public int Get_pfdnum()
		{
			// Count of valid samples in the buffer returned by Get_pfd.
			return DS10Constants.GetRcvDataSize();
		}
		public ushort[,] Get_pfd()
		{
			return DS10Constants.GetRcvBuff();
		}
		public int Get_SampTime()
		{
			return DS10Constants.GetSamplingTime();
		}
		public int Get_SampTime_DualGraph()
		{
			return DS10Constants.GetSamplingTime_DualGraph();
		}
		public int Get_pfdnum_DualGraph()
		{
			return DS10Constants.GetRcvDataSize_DualGraph();
		}
		public ushort[,] Get_pfd_DualGraph()
		{
			return DS10Constants.GetRcvBuff_DualGraph();
		}

	}
}
