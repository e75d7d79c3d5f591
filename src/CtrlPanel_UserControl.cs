/*
 * Forwards the buttons of a control panel to the Tab1_Form that hosts it: each click handler casts
 * Parent to Tab1_Form and calls the matching method there, so a parent of any other type makes the
 * cast throw. The constructor sets the localized captions and one shared font, and hides the quit
 * button. InitUserCtrl must be called afterwards to show or hide the dual-graph check box and set
 * its tick from the static DS10Constants flags. Ticking the box writes IS_DUAL_GRAPH back to
 * DS10Constants and tells the parent, and loading data branches on those same flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DS10.Properties;

namespace DS10
{
    /// <summary>
    /// Class of CtrlPanel_UserControl
    /// </summary>
    public partial class CtrlPanel_UserControl : UserControl
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CtrlPanel_UserControl()
        {
            InitializeComponent();
            //
            SetButtonText();  // ボタン名称の指定
            //
            this.EndBt.Visible = false;
            // The check box caption is set here because SetButtonText covers only the seven
            // buttons.
            this.checkBox_DualGraph.Text = Resources.CtrlPanel_Button8;
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// UserCtrlの初期化
        /// </summary>
      public void InitUserCtrl()
        {
            //manage Dual Graph Window's CheckBox Visible
            InitDualGraphUse();
            // Visibility comes first from IS_DUAL_GRAPH_USE, then the tick from IS_DUAL_GRAPH;
            // setting Checked in code does not raise Click, so this does not call the parent.
            InitDualGraph();
        }

        #endregion
        #region 内部メソッド

        /// <summary>
        /// データ受信ボタン押下処理
        /// </summary>
        /// <remarks> 
        /// 親であるフォーム側の処理を呼び出す
        /// </remarks>
        private void DataReceptionBt_Click(object sender, EventArgs e)
        {
            ((Tab1_Form)this.Parent).DataReceive(sender, e);
        }

        /// <summary>
        /// The constructor hides this button, so it must be made visible again before a user click
        /// can reach AppEnd.
        /// </summary>
        private void EndBt_Click(object sender, EventArgs e)
        {
            ((Tab1_Form)this.Parent).AppEnd(sender, e);
        }

        private void MemAllClr_Click(object sender, EventArgs e)
        {
            ((Tab1_Form)this.Parent).MemoryUnitDataClear(sender, e);
        }

        private void DataSave_Click(object sender, EventArgs e)
        {
            ((Tab1_Form)this.Parent).MeasureDataSave(sender, e);
        }

        private void DataLoad_Click(object sender, EventArgs e)
        {
            AnalyzeDataItem item;
            string sTitle, sMsg;

           // When dual graph is both enabled and switched on and data is already held, the file
           // goes through ReadDualGraphData and the method returns without the save prompt or the
           // list refresh.
           item = DS10Constants.GetAnalyzeDataItem();

           //dual graph's data filename read
           if (DS10Constants.IS_DUAL_GRAPH_USE && DS10Constants.IS_DUAL_GRAPH && item.IsData())
           {
                      ReadDualGraphData();
                      return;
            }
           //dual graph's cancel let's go back to normal graph form.
           if (item.IsData())
            {
                // 編集中はセーブを行う
                sTitle = Resources.FileIO_Msg5;
                sMsg = Resources.FileIO_Msg6;
                // Answering No skips the save but still goes on to the load below, and a Yes saves
                // before the user has picked or confirmed any file to read.
                if (MessageBox.Show(sMsg, sTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ((Tab1_Form)this.Parent).MeasureDataSave(sender, e);
                }
            }
            
            //
            FileIO cFile = new FileIO();
            // The list view is refreshed only when the read reports success; a false result leaves
            // the parent untouched.
            if (cFile.ReadMeasurementFile())
            {
                ((Tab1_Form)this.Parent).UpDateListView();
            }
        }

        private void ReadDualGraphData()
        {
            FileIO cFile = new FileIO();
            // The parent's DisplayDualGraph is called only when the dual read returns true.
            if (cFile.ReadMeasurementFile_Dual())
            {
                ((Tab1_Form)this.Parent).DisplayDualGraph();
            }
        }
        private void buDataPrint_Click(object sender, EventArgs e)
        {
            ((Tab1_Form)this.Parent).DataPrint(sender, e);
        }


        private void buFormPrint_Click(object sender, EventArgs e)
        {
            ((Tab1_Form)this.Parent).FormPrint(sender, e);
        }

        /// <summary>
        /// ボタン名称の設定
        /// </summary>
        private void SetButtonText()
        {
            Font font;

            // One bold font, built from the configured font name and CTRL_FONT_SIZE, is shared by
            // all seven buttons and replaces the designer's 14.25 point font.
            font = new Font(DS10Constants.GetFontName(), DS10Constants.CTRL_FONT_SIZE, System.Drawing.FontStyle.Bold);

            // Data Receptionボタン名称
            this.DataReceptionBt.Text = Resources.CtrlPanel_Button1;
            this.DataReceptionBt.Font = font;
            // Data Saveボタン名称
            this.DataSave.Text = Resources.CtrlPanel_Button2;
            this.DataSave.Font = font;
            // Data Loadボタン名称
            this.DataLoad.Text = Resources.CtrlPanel_Button3;
            this.DataLoad.Font = font;
            // Memory Unit Data Clear
            this.MemAllClr.Text = Resources.CtrlPanel_Button4;
            this.MemAllClr.Font = font;
            // Data Print
            this.buDataPrint.Text = Resources.CtrlPanel_Button5;
            this.buDataPrint.Font = font;
            // Form Print
            this.buFormPrint.Text = Resources.CtrlPanel_Button6;
            this.buFormPrint.Font = font;
            // Application End
            this.EndBt.Text = Resources.CtrlPanel_Button7;
            this.EndBt.Font = font;
        }
        /// <summary>
        /// Init Dual Graph
        /// </summary>
        private void InitDualGraph()
        {
            //is dual graph?
            if (DS10Constants.IS_DUAL_GRAPH)
            {
                this.checkBox_DualGraph.Checked = true;
            }
            else
            {
                this.checkBox_DualGraph.Checked = false;
            }
        }

       private void checkBox_DualGraph_Click(object sender, EventArgs e)
        {
           // CheckBox toggles Checked before raising Click, so Checked here already holds the
           // state the user just chose.
           if (this.checkBox_DualGraph.Checked)
            {
                DS10Constants.IS_DUAL_GRAPH = true;

            }
            else
            {
                DS10Constants.IS_DUAL_GRAPH = false;
            }

            //Call Start Dual Graph
            StartDualGraph();
        }

       /// <summary>
       /// Passes the static IS_DUAL_GRAPH flag rather than the box state, so callers other than the
       /// click handler send whatever the flag currently holds.
       /// </summary>
       public void StartDualGraph()
       {
           //call tab1 
           ((Tab1_Form)this.Parent).StartDualGraph(DS10Constants.IS_DUAL_GRAPH);
       }
       private void InitDualGraphUse()
        {
           if (DS10Constants.IS_DUAL_GRAPH_USE)
            {
                // OnMode
                this.checkBox_DualGraph.Visible = true;
            }
            else
            {
                // OffMode
                this.checkBox_DualGraph.Visible = false;
            }
        }

        #endregion

      
    }
}
