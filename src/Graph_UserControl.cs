/*
 * A WinForms control that plots three sampled series on one chart, shows the mouse position in
 * chart units in a status strip, and offers a right-click menu for zoom, automatic scaling and a
 * crosshair. Data is pulled, not pushed: UpDateListView and UpDate_DualGraph read the sample
 * count, sample period and sample table from the parent Tab1_Form and then rebuild the series, so
 * the control must sit directly inside that form. The main path may rescale the axes from the
 * data, while the dual-graph path copies the parent's axis limits. Load must run before any
 * redraw, because it builds the three series DrawProfile writes into and the menu the click
 * handler updates. The crosshair is drawn in PostPaint from mPoint, which mouse moves update only
 * while the crosshair option is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace DS10
{
    public class Graph_UserControl : UserControl
    {
        /// <summary>
        /// Zoom mode flag, flipped by the zoom menu item and shown as that item's check mark.
        /// </summary>
        private bool mGraphMag;
        /// <summary>
        /// Index passed to the constructor; graph 0 registers its chart for printing and is the
        /// only one that draws the OK/NG mark.
        /// </summary>
        private int mGraphNo;
       

        /// <summary>
        /// Last mouse position in chart pixels, used by PostPaint as the crosshair centre;
        /// PostPaint draws nothing while X lies left of the plot's left edge.
        /// </summary>
        private Point mPoint = new Point(0, 0);
        /// <summary>
        /// Number of samples; DrawProfile and AutoScaling read columns 0 to pfdnum - 1 of pfd.
        /// </summary>
        private int pfdnum;
        /// <summary>
        /// Sample period in milliseconds, since DrawProfile divides it by 1000 to get seconds.
        /// </summary>
        private int SampTime;
        /// <summary>
        /// Sample table indexed [row, sample]; rows 0 and 1 are plotted at a tenth of their value,
        /// row 2 as stored.
        /// </summary>
        private ushort[,] pfd;

        private IContainer components;

        private Chart Prof;

        private ContextMenuStrip contextMenuStrip1;

        private StatusStrip statusStrip1;

        private ToolStripStatusLabel toolStripStatusLabel1;


        /// <summary>
        /// Fields are overwritten even when the parent returns a null table; in that case the
        /// previous plot and axes stay on screen.
        /// </summary>
        public void UpDate_DualGraph()
        {
            pfdnum = ((Tab1_Form)Parent).Get_pfdnum_DualGraph();
            SampTime = ((Tab1_Form)Parent).Get_SampTime_DualGraph();
            pfd = ((Tab1_Form)Parent).Get_pfd_DualGraph();

            if (pfd != null)
            {
                SynchronizeScale();
                DrawProfile();
            }
        }
        /// <summary>
        /// Copies the parent's current axis limits onto this chart; no scaling is derived from the
        /// data here.
        /// </summary>
        private void SynchronizeScale()
        {
            Prof.ChartAreas[0].AxisX.Maximum = ((Tab1_Form)Parent).GetGraphXMax();
            Prof.ChartAreas[0].AxisX.Minimum = ((Tab1_Form)Parent).GetGraphXMin();
            Prof.ChartAreas[0].AxisY.Maximum = ((Tab1_Form)Parent).GetGraphYMax();
            Prof.ChartAreas[0].AxisY.Minimum = ((Tab1_Form)Parent).GetGraphYMin();
        }
        /// <summary>
        /// The four getters return this chart's live axis limits, including any set by AutoScaling
        /// or ResetGraphScale.
        /// </summary>
        public double GetGraphXMax()
        {
            return Prof.ChartAreas[0].AxisX.Maximum;
        }

        public double GetGraphXMin()
        {
            return Prof.ChartAreas[0].AxisX.Minimum;
        }
        public double GetGraphYMax()
        {
            return Prof.ChartAreas[0].AxisY.Maximum;
        }
        public double GetGraphYMin()
        {
            return Prof.ChartAreas[0].AxisY.Minimum;
        }

        /// <summary>
        /// Updates only the axis limits, leaving the plotted points as they are.
        /// </summary>
        public void UpDate_DualGraph_Scale()
        {
            SynchronizeScale();
        }
        private ToolStripStatusLabel toolStripStatusLabel_S1;

        private ToolStripStatusLabel toolStripStatusLabel_S2;

        private ToolStripStatusLabel toolStripStatusLabel_S3;
        private ToolStripStatusLabel toolStripStatusLabel2;

        private ToolStripMenuItem mGraphItem;

        private ToolStripMenuItem mZoomItem;

        private ToolStripMenuItem mAutoScaleItem;
        private bool mbOnGraphLine;
        private ToolStripMenuItem mCrossLineItem;

        /// <summary>
        /// The hit test is limited to the plotting area, so outside it the status label keeps its
        /// last value. The pixel is turned into axis values, and the resource format gets Y before
        /// X. With the crosshair on, the point is stored and the chart invalidated so PostPaint
        /// redraws the lines at the new place.
        /// </summary>
        private void  DispMousePos(object sender, MouseEventArgs e)
        {

            /* クリックした位置をチャートの座標に変更した値を
             * 表示する */
            Point pos = e.Location;


            //クリック位置のチャートの座標を求める
            HitTestResult[] res = Prof.HitTest(pos.X, pos.Y,
                false, ChartElementType.PlottingArea);

 
            foreach (HitTestResult result in res)
            {
                if (result.ChartElementType == ChartElementType.PlottingArea)
                {
                    double valX = result.ChartArea.AxisX.PixelPositionToValue(pos.X);
                    double valY = result.ChartArea.AxisY.PixelPositionToValue(pos.Y);
                    toolStripStatusLabel1.Text = string.Format(DS10.Properties.Resources.Graph_Msg1, valY, valX);
                    if (mbOnGraphLine)
                    {
                        mPoint.X = pos.X;
                        mPoint.Y = pos.Y;
                        
                        Prof.Invalidate();
                    }
                }
            }

        }
        private void MoveMouseLine(object sender, MouseEventArgs e)
        {
            Point pos = e.Location;
            HitTestResult[] res = Prof.HitTest(pos.X, pos.Y, false, ChartElementType.PlottingArea);
            foreach (HitTestResult result in res)
            {
                if (result.ChartElementType == ChartElementType.PlottingArea)
                {

                }
            }
        }

        private void Prof_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Runs after every chart paint, so the OK/NG mark is drawn first and the crosshair last,
        /// on top of the series. Axis limits are turned into pixels; on the Y axis the maximum
        /// gives the top pixel and the minimum the bottom.
        /// </summary>
        private void Prof_PostPaint(object sender, ChartPaintEventArgs e)
        {
            Graphics g = e.ChartGraphics.Graphics;

            // OK/NG Display
            Display_OK_NG(g);


            Axis axisX = Prof.ChartAreas[0].AxisX;
            Axis axisY = Prof.ChartAreas[0].AxisY;

            double xmin = axisX.ValueToPixelPosition(axisX.Minimum);
            double xmax = axisX.ValueToPixelPosition(axisX.Maximum);

            double ymax = axisY.ValueToPixelPosition(axisY.Maximum);
            double ymin = axisY.ValueToPixelPosition(axisY.Minimum);

            if (mPoint.X < xmin)
            {
                return;
            }

            Pen myPen;
            // With the crosshair off, the lines are drawn in the chart area's back colour instead
            // of gold.
            if (mbOnGraphLine)
            {
                myPen = new Pen(Color.Gold);
            }
            else
            {
                myPen = new Pen(Prof.ChartAreas[0].BackColor);
            }
            // The vertical line runs from the top pixel to the bottom pixel at the mouse X; the
            // next line spans the plot width at the mouse Y.
            g.DrawLine(myPen, mPoint.X, (int)ymax, mPoint.X, (int)ymin);
            g.DrawLine(myPen, (int)xmin, mPoint.Y, (int)xmax, mPoint.Y);
            // A new pen is made and disposed on each paint.
            myPen.Dispose();


        }

        /* OK/NG Mark Drawing */
        private void Display_OK_NG(Graphics graphics)
        {
            // top graph only
            if (mGraphNo > 0)
            {
                return;
            }

            // no recv data
            if (DS10Constants.GetRcvDataSize() < 1)
            {
                return;
            }

            // skip 10 percent width & height
            int x_skip = (int)(this.Width / 10.0f * 1.0f);
            // With the default 384 x 280 size, x_skip is 38 and y_skip is (int)(28 * 0.7) = 19, so
            // the text sits about 10% in and 7% down.
            int y_skip = (int)(this.Height / 10.0f * 0.7f);
            Point pt = new Point(x_skip, y_skip);
            Font font = new Font(DS10Constants.GetFontName(), DS10Constants.OK_NG_FONT_SIZE);

            /* judgement and color */
            string dispStr = DS10.Properties.Resources.String_NG;
            // The text defaults to NG and becomes OK only when every judgement passes.
            bool isJudgeOk = DS10Constants.GetAnalyzeDataItem().IsJudgementOkAll();
            if (isJudgeOk)
            {
                dispStr = DS10.Properties.Resources.String_OK;
            }
            SolidBrush solidBrush = null;
            // When NG display is off the text is still drawn, but in the chart's back colour, so
            // it does not show.
            if (DS10Constants.isNGDisplay())
            {
                if (isJudgeOk)
                {
                    solidBrush = new SolidBrush(Color.CornflowerBlue); // OK
                }
                else
                {
                    solidBrush = new SolidBrush(Color.Red); // NG
                }
            }
            else /* hide character */
            {
                solidBrush = new SolidBrush(Color.DarkSlateGray); // background
            }


            // The font and brush are created per paint and disposed right after drawing.
            graphics.DrawString(dispStr, font, solidBrush, pt);
            font.Dispose();
            solidBrush.Dispose();
        }

        /// <summary>
        /// InitializeComponent must come first because it creates Prof, the status strip and the
        /// labels used below. MouseMove and PostPaint are wired here, and MouseClick is wired in
        /// InitializeComponent; series, axes and the menu are built later, in Load.
        /// </summary>
        public Graph_UserControl(int graphNo)
        {
            InitializeComponent();
            mGraphNo = graphNo;

            if (graphNo == 0)
                DS10Constants.SetPrintChart(Prof);

            statusStrip1.BackColor = DS10Constants.TAB1_COLOR;
            toolStripStatusLabel1.Text = string.Format(DS10.Properties.Resources.Graph_Msg1, 0, 0);

            Prof.MouseMove += new MouseEventHandler(Prof_MouseMove);
            Prof.PostPaint += new EventHandler<ChartPaintEventArgs>(Prof_PostPaint);
            InitGraphLineLabel();

        }
        /// <summary>
        /// Each legend label takes the same colour as its series in initProf, on the chart's
        /// DarkSlateGray background, so the labels act as a legend.
        /// </summary>
        private void InitGraphLineLabel()
        {
            toolStripStatusLabel_S1.BackColor = Color.DarkSlateGray;
            toolStripStatusLabel_S1.ForeColor = DS10Constants.PREHEAT_COLOR;
            toolStripStatusLabel_S1.Text = Properties.Resources.Graph_UserControl_Str1;

            toolStripStatusLabel_S2.BackColor = Color.DarkSlateGray;
            toolStripStatusLabel_S2.ForeColor = DS10Constants.SOLDER_COLOR;
            toolStripStatusLabel_S2.Text = Properties.Resources.Graph_UserControl_Str2;

            toolStripStatusLabel_S3.BackColor = Color.DarkSlateGray;
            toolStripStatusLabel_S3.ForeColor = DS10Constants.DIP_COLOR;
            toolStripStatusLabel_S3.Text = Properties.Resources.Graph_UserControl_Str3;
        }
        /// <summary>
        /// Order matters: layout first, then the chart setup, then the menu the right-click handler
        /// depends on.
        /// </summary>
        private void Graph_UserControl_Load(object sender, EventArgs e)
        {
            MoveGraphPos();
            initProf();
            InitGraphMenu();
        }

        private void Graph_UserControl_Resize(object sender, EventArgs e)
        {
            MoveGraphPos();
        }

        public void InitUserCtrl()
        {
            MoveGraphPos();
            ResetGraphScale();
        }

        /// <summary>
        /// Uses a 10 px margin: 10 left and top, 30 right and 10 bottom. With 384 x 280 the chart
        /// is 344 x 260 at (10, 10).
        /// </summary>
        private void MoveGraphPos()
        {
            this.BackColor = DS10Constants.TAB1_COLOR;
            int x = 10; // space
            int xpos = x, ypos = x;
            int graphW = this.Width - x * 4;
            int graphH = this.Height - x * 2;

            Prof.Bounds = new Rectangle(xpos, ypos, graphW, graphH); // top left width height

        }
        /// <summary>
        /// Replaces the designer series with three new ones; the add order fixes their indexes 0, 1
        /// and 2, which DrawProfile reaches through DS10Constants.GraphSeries.
        /// </summary>
        private void initProf()
        {
            Prof.BackColor = Color.DarkSlateGray;

            Prof.ChartAreas[0].BackColor = Color.Transparent;
            Prof.ChartAreas[0].InnerPlotPosition.Auto = false;
            Prof.ChartAreas[0].InnerPlotPosition.Width = 100;
            Prof.ChartAreas[0].InnerPlotPosition.Height = 90;
            Prof.ChartAreas[0].InnerPlotPosition.X = 8;
            Prof.ChartAreas[0].InnerPlotPosition.Y = 4;

            Prof.ChartAreas[0].AxisX.LineColor = Color.White; // aXis color
            Prof.ChartAreas[0].AxisY.LineColor = Color.White; // aXis color

            SetAxisInfo(Prof.ChartAreas[0].AxisY);
            SetAxisInfo(Prof.ChartAreas[0].AxisX);
            Prof.ChartAreas[0].AxisX.MinorGrid.Enabled = true;

            Prof.ChartAreas[0].AxisY.Minimum = 0;
            Prof.ChartAreas[0].AxisY.Maximum = 100;
            Prof.ChartAreas[0].AxisX.MinorGrid.Interval = 10; // aXis 10sec x1
            Prof.ChartAreas[0].AxisX.Interval = 60 ; // aXis 60sec x10
            Prof.ChartAreas[0].AxisY.MinorGrid.Interval = 10; //aXis 10°C x1
            Prof.ChartAreas[0].AxisY.Interval = 50; // aXis 50°C x5

            
            Prof.AntiAliasing = AntiAliasingStyles.None;

            Series inS1 = new Series();
            inS1.ChartType = SeriesChartType.Line;
            inS1.Color =DS10Constants.PREHEAT_COLOR;
            inS1.IsVisibleInLegend = false;
            inS1.IsValueShownAsLabel = false;

            Series inS2 = new Series();
            inS2.ChartType = SeriesChartType.Line;
            inS2.Color =DS10Constants.SOLDER_COLOR;
            inS2.IsVisibleInLegend = false;
            inS2.IsValueShownAsLabel = false;
            inS2.LabelBackColor = Prof.BackColor;

            Series inS3 = new Series();
            // A step line holds each value until the next sample, which suits row 2, as it is
            // plotted unscaled.
            inS3.ChartType = SeriesChartType.StepLine;
            inS3.Color =DS10Constants.DIP_COLOR;
            inS3.IsVisibleInLegend = false;
            inS3.IsValueShownAsLabel = false;

           
            Prof.Series.Clear();
            Prof.Series.Add(inS1);
            Prof.Series.Add(inS2);
            Prof.Series.Add(inS3);


            // These configured limits replace the 0 to 100 Y range set above.
            Prof.ChartAreas[0].AxisX.Minimum = DS10Constants.GetGraphMinX();
            Prof.ChartAreas[0].AxisY.Minimum = DS10Constants.GetGraphMinY();
            Prof.ChartAreas[0].AxisX.Maximum = DS10Constants.GetGraphMaxX();
            Prof.ChartAreas[0].AxisY.Maximum = DS10Constants.GetGraphMaxY();

            Prof.Series[0].Points.Add(0); // これがないと折れ線グラフが太いまま表示される。
        }

        /// <summary>
        /// Both axes get the same look; with equal minimum and maximum auto-fit sizes, labels stay
        /// at 8 points.
        /// </summary>
        private void SetAxisInfo(Axis axisInfo)
        {
            axisInfo.LabelAutoFitMinFontSize = 8;

            axisInfo.LabelAutoFitMaxFontSize = 8;

            axisInfo.LabelStyle.ForeColor = Color.White; // 数値文字色
            axisInfo.TitleForeColor = Color.White; // aXisの文字色 

            axisInfo.MajorGrid.Enabled = true;
            axisInfo.MajorGrid.LineColor = Color.Gray;  // aXis線の色

            axisInfo.MajorTickMark.LineColor = Color.White; // 数値の目盛り線の色


            axisInfo.MinorGrid.Enabled = true;
            axisInfo.MinorGrid.LineDashStyle = ChartDashStyle.Dot; // aXis線の形状
            axisInfo.MinorGrid.LineColor = Color.Gray;  // aXis線の色
        }


        /// <summary>
        /// Enables or disables drag selection and zooming on both axes together, with the cursors
        /// scrolling the view while zoomed.
        /// </summary>
        private void ChartZoomOn(bool bOn)
        {
            Prof.ChartAreas[0].AxisX.ScaleView.Zoomable = bOn;
            Prof.ChartAreas[0].AxisY.ScaleView.Zoomable = bOn;
            Prof.ChartAreas[0].CursorX.AutoScroll = bOn;
            Prof.ChartAreas[0].CursorY.AutoScroll = bOn;
            Prof.ChartAreas[0].CursorX.IsUserSelectionEnabled = bOn;
            Prof.ChartAreas[0].CursorY.IsUserSelectionEnabled = bOn;


            Prof.ChartAreas[0].AxisX.ScaleView.Zoomable = bOn;
            Prof.ChartAreas[0].AxisY.ScaleView.Zoomable = bOn;
        }

        /// <summary>
        /// Clears all three series, including the single dummy point from initProf, then adds
        /// pfdnum points to each. X is in seconds: with SampTime 100, sample 25 is at 2.5 s. Rows 0
        /// and 1 are scaled by 0.1, so a raw 2345 plots as 234.5; row 2 is plotted raw. With pfdnum
        /// 0 the series are left empty.
        /// </summary>
        public void DrawProfile()
        {
            if (Prof.Series[DS10Constants.GraphSeries.PREHEAT].Points.Count > 0)
            {
                Prof.Series[DS10Constants.GraphSeries.PREHEAT].Points.Clear();
            }
            if (Prof.Series[DS10Constants.GraphSeries.SOLDER].Points.Count > 0)
            {
                Prof.Series[DS10Constants.GraphSeries.SOLDER].Points.Clear();
            }
            if (Prof.Series[DS10Constants.GraphSeries.DIP].Points.Count > 0)
            {
                Prof.Series[DS10Constants.GraphSeries.DIP].Points.Clear();
            }

            double secTime = 0.0;
            for (int n = 0; n < pfdnum; n++)
            {
                // Dividing by 1000.0 keeps fractions; integer division would put every sample
                // under one second at 0.
                secTime = n * (SampTime / 1000.0);
                Prof.Series[DS10Constants.GraphSeries.PREHEAT].Points.AddXY(secTime, pfd[0, n] * 0.1);
                Prof.Series[DS10Constants.GraphSeries.SOLDER].Points.AddXY(secTime, pfd[1, n] * 0.1);
                Prof.Series[DS10Constants.GraphSeries.DIP].Points.AddXY(secTime, pfd[2, n] );
            }
        }
 
        /// <summary>
        /// Does nothing in manual mode. Only the X and Y maxima change; the minima stay as set. The
        /// Y peak comes from rows 0 and 1 only, after scaling.
        /// </summary>
        private void AutoScaling()
        {
            /* グラフのオートスケーリング*/
            if (!DS10Constants.IsGraphAuto())   return;                

            /* ログ数により、X軸の最大を1分で分割する。 1000 = 1000msec = 1sec*/
            double max = 0.0;
 
            /*　値の最大を求める。*/
            for (int n = 0; n < pfdnum; n++)
            {
                if (max < pfd[0, n] * 0.1) { max = pfd[0, n] * 0.1; }
                if (max < pfd[1, n] * 0.1) { max = pfd[1, n] * 0.1; }
            }

            // Integer division gives whole seconds of log. With SampTime 100 there are 10 samples
            // per second, so 1250 samples give sec = 125.
            int sec = pfdnum * SampTime / 1000;
            if (sec < 60)
            {
                Prof.ChartAreas[0].AxisX.Maximum = 60;
            }
            else 
            {
                // The X maximum goes to the minute boundary above the log length. 125 s gives min =
                // 2, so the maximum is 180; exactly 120 s also gives 180. Anything under a minute
                // stays at 60.
                int min = sec / 60;
                Prof.ChartAreas[0].AxisX.Maximum = min * 60 + 60;
            }


            /*　1PaasのMAXを表示レベルを考慮して値にする。*/
            double pass1max = max / 50.0;
            // Rounds the peak up to the next multiple of 50 above it: a peak of 234.5 gives 4.69
            // and a maximum of 250, a peak of exactly 100 gives 150, and any peak under 50 gives
            // 50.
            if (pass1max < 1.0)
            {
                Prof.ChartAreas[0].AxisY.Maximum = 50;
            }
            else
            {
                Prof.ChartAreas[0].AxisY.Maximum = ((int)pass1max + 1) * 50;
            }
 
        }


        /// <summary>
        /// Main data path: unlike UpDate_DualGraph, the axes here come from AutoScaling and not
        /// from the parent.
        /// </summary>
        public void UpDateListView()
        {
            pfdnum = ((Tab1_Form)Parent).Get_pfdnum();
            SampTime = ((Tab1_Form)Parent).Get_SampTime();
            pfd = ((Tab1_Form)Parent).Get_pfd();

            if (pfd != null)
            {
                AutoScaling();
                DrawProfile();
            }

        }

        /// <summary>
        /// The menu opens at the cursor, then the check marks are refreshed from the current state.
        /// The items are null until Load has run InitGraphMenu, hence the checks.
        /// </summary>
        private void Prof_MouseClick(object sender, MouseEventArgs e) // Right Mouse ClickでPoPライトメニュー表示
        {
            if (e.Button == MouseButtons.Right)
            {

                // スクリーン座標を求める。
                Point point = Cursor.Position;
                Point clientPoint = Prof.PointToClient(point);
                // マウスポインタが指す位置にコンテクストメニューを表示する
                contextMenuStrip1.Show(Prof, clientPoint);

                if (mZoomItem != null)
                {
                    mZoomItem.Checked = mGraphMag;
                }

                if (mAutoScaleItem != null)
                {
                    mAutoScaleItem.Checked = (DS10Constants.IsGraphAuto());
                }
                if (mCrossLineItem != null)
                {
                    mCrossLineItem.Checked = mbOnGraphLine;
                }
            }
        }

        /// <summary>
        /// Only in manual mode restores the configured X and Y maxima; in auto mode the axes are
        /// left for the next UpDateListView to rescale.
        /// </summary>
        public void ResetGraphScale()
        {
            // auto scale set tiem recover reset size
            if (!DS10Constants.IsGraphAuto())
            {
                Prof.ChartAreas[0].AxisX.Maximum = DS10Constants.GetGraphMaxX();
                Prof.ChartAreas[0].AxisY.Maximum = DS10Constants.GetGraphMaxY();
            }
        }

        private void Prof_MouseMove(object sender, MouseEventArgs e)
        {
            DispMousePos(sender, e);

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.Prof = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_S1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_S2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_S3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.Prof)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Prof
            // 
            chartArea1.Name = "ChartArea1";
            this.Prof.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.Prof.Legends.Add(legend1);
            this.Prof.Location = new System.Drawing.Point(41, 28);
            this.Prof.Name = "Prof";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.Prof.Series.Add(series1);
            this.Prof.Size = new System.Drawing.Size(203, 216);
            this.Prof.TabIndex = 0;
            this.Prof.Text = "chart1";
            this.Prof.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Prof_MouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.Top;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel_S1,
            this.toolStripStatusLabel_S2,
            this.toolStripStatusLabel_S3,
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(384, 23);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.AutoSize = false;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(5, 18);
            // 
            // toolStripStatusLabel_S1
            // 
            this.toolStripStatusLabel_S1.AutoSize = false;
            this.toolStripStatusLabel_S1.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.toolStripStatusLabel_S1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_S1.Name = "toolStripStatusLabel_S1";
            this.toolStripStatusLabel_S1.Size = new System.Drawing.Size(70, 18);
            this.toolStripStatusLabel_S1.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel_S2
            // 
            this.toolStripStatusLabel_S2.AutoSize = false;
            this.toolStripStatusLabel_S2.Name = "toolStripStatusLabel_S2";
            this.toolStripStatusLabel_S2.Size = new System.Drawing.Size(60, 18);
            this.toolStripStatusLabel_S2.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel_S3
            // 
            this.toolStripStatusLabel_S3.AutoSize = false;
            this.toolStripStatusLabel_S3.Name = "toolStripStatusLabel_S3";
            this.toolStripStatusLabel_S3.Size = new System.Drawing.Size(60, 18);
            this.toolStripStatusLabel_S3.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(134, 18);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // Graph_UserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.Prof);
            this.Name = "Graph_UserControl";
            this.Size = new System.Drawing.Size(384, 280);
            this.Load += new System.EventHandler(this.Graph_UserControl_Load);
            this.Resize += new System.EventHandler(this.Graph_UserControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.Prof)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Clearing first lets the menu be rebuilt without stacking items. All three options hang
        /// as sub-items under the one top-level item.
        /// </summary>
        private void InitGraphMenu()
        {
            contextMenuStrip1.Items.Clear();
            mGraphItem = new ToolStripMenuItem();
            mGraphItem.Text = DS10.Properties.Resources.Graph_Menu1;
            mZoomItem = new ToolStripMenuItem();
            mZoomItem.Text = DS10.Properties.Resources.Graph_Menu2;
            mZoomItem.Click += new EventHandler(contextMenuStrip_ZoomClick);
            mGraphItem.DropDownItems.Add(mZoomItem);
            mAutoScaleItem = new ToolStripMenuItem();
            mAutoScaleItem.Text = DS10.Properties.Resources.Graph_Menu3;
            mAutoScaleItem.Click += new EventHandler(contextMenuStrip_AutoScaleClick);
            mGraphItem.DropDownItems.Add(mAutoScaleItem);
            contextMenuStrip1.Items.Add(mGraphItem);

            mCrossLineItem = new ToolStripMenuItem();
            mCrossLineItem.Text = DS10.Properties.Resources.Graph_Menu4;
            mCrossLineItem.Click += new EventHandler(contextMenuStrip_CrossLineClick);
            mGraphItem.DropDownItems.Add(mCrossLineItem);
            contextMenuStrip1.Items.Add(mGraphItem);
        }

        /// <summary>
        /// Turning zoom off resets both axes to the full view, ZoomReset(0) undoing every zoom
        /// level, and restores the default cursor; turning it on shows a cross cursor.
        /// </summary>
        private void contextMenuStrip_ZoomClick(object sender, EventArgs e)
        {
            if (mGraphMag)
            {
                mGraphMag = false;
            }
            else
            {
                mGraphMag = true;
            }
            ChartZoomOn(mGraphMag);

            if (!mGraphMag)
            {
                Prof.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
                Prof.ChartAreas[0].AxisY.ScaleView.ZoomReset(0);
                this.Cursor = Cursors.Default;
            }
            else
            {
                this.Cursor = Cursors.Cross;
            }
        }

        /// <summary>
        /// The auto flag is kept in DS10Constants, not per control. Switching to manual restores
        /// the configured maxima at once; switching to auto changes nothing until the next
        /// UpDateListView.
        /// </summary>
        private void contextMenuStrip_AutoScaleClick(object sender, EventArgs e)
        {
            bool bAuto =DS10Constants.IsGraphAuto();

            if (bAuto)
            {
                bAuto = false;
            }
            else
            {
                bAuto = true;
            }
            DS10Constants.SetGraphAuto(bAuto); 

            if (!DS10Constants.IsGraphAuto())
            {
                Prof.ChartAreas[0].AxisX.Maximum = DS10Constants.GetGraphMaxX();
                Prof.ChartAreas[0].AxisY.Maximum = DS10Constants.GetGraphMaxY();
            }
        }

        /// <summary>
        /// Turning the crosshair off repaints at once to remove the lines; turning it on waits for
        /// the next mouse move to set mPoint and repaint.
        /// </summary>
        private void contextMenuStrip_CrossLineClick(object sender, EventArgs e)
        {
            if (mbOnGraphLine)
            {
                mbOnGraphLine = false;
                Prof.Invalidate(); // delete line
            }
            else
            {
                mbOnGraphLine = true;
            }
        }
    }
}
