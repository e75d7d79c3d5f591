namespace DS10
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.DataReceptionBt = new System.Windows.Forms.Button();
            this.EndBt = new System.Windows.Forms.Button();
            this.DataListView = new System.Windows.Forms.ListView();
            this.MemAllClr = new System.Windows.Forms.Button();
            this.Prof = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.DataSave = new System.Windows.Forms.Button();
            this.DataLoad = new System.Windows.Forms.Button();
            this.buDataPrint = new System.Windows.Forms.Button();
            this.buFormPrint = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Prof)).BeginInit();
            this.SuspendLayout();
            // 
            // DataReceptionBt
            // 
            resources.ApplyResources(this.DataReceptionBt, "DataReceptionBt");
            this.DataReceptionBt.Name = "DataReceptionBt";
            this.DataReceptionBt.UseVisualStyleBackColor = true;
            this.DataReceptionBt.Click += new System.EventHandler(this.DataReceptionBt_Click);
            // 
            // EndBt
            // 
            resources.ApplyResources(this.EndBt, "EndBt");
            this.EndBt.Name = "EndBt";
            this.EndBt.UseVisualStyleBackColor = true;
            this.EndBt.Click += new System.EventHandler(this.EndBt_Click);
            // 
            // DataListView
            // 
            resources.ApplyResources(this.DataListView, "DataListView");
            this.DataListView.Name = "DataListView";
            this.DataListView.UseCompatibleStateImageBehavior = false;
            // 
            // MemAllClr
            // 
            resources.ApplyResources(this.MemAllClr, "MemAllClr");
            this.MemAllClr.Name = "MemAllClr";
            this.MemAllClr.UseVisualStyleBackColor = true;
            this.MemAllClr.Click += new System.EventHandler(this.MemAllClr_Click);
            // 
            // Prof
            // 
            chartArea1.Name = "ChartArea1";
            this.Prof.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.Prof.Legends.Add(legend1);
            resources.ApplyResources(this.Prof, "Prof");
            this.Prof.Name = "Prof";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.Prof.Series.Add(series1);
            // 
            // DataSave
            // 
            resources.ApplyResources(this.DataSave, "DataSave");
            this.DataSave.Name = "DataSave";
            this.DataSave.UseVisualStyleBackColor = true;
            this.DataSave.Click += new System.EventHandler(this.DataSave_Click);
            // 
            // DataLoad
            // 
            resources.ApplyResources(this.DataLoad, "DataLoad");
            this.DataLoad.Name = "DataLoad";
            this.DataLoad.UseVisualStyleBackColor = true;
            this.DataLoad.Click += new System.EventHandler(this.DataLoad_Click);
            // 
            // buDataPrint
            // 
            resources.ApplyResources(this.buDataPrint, "buDataPrint");
            this.buDataPrint.Name = "buDataPrint";
            this.buDataPrint.UseVisualStyleBackColor = true;
            this.buDataPrint.Click += new System.EventHandler(this.buDataPrint_Click);
            // 
            // buFormPrint
            // 
            resources.ApplyResources(this.buFormPrint, "buFormPrint");
            this.buFormPrint.Name = "buFormPrint";
            this.buFormPrint.UseVisualStyleBackColor = true;
            this.buFormPrint.Click += new System.EventHandler(this.buFormPrint_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buFormPrint);
            this.Controls.Add(this.buDataPrint);
            this.Controls.Add(this.DataLoad);
            this.Controls.Add(this.DataSave);
            this.Controls.Add(this.Prof);
            this.Controls.Add(this.MemAllClr);
            this.Controls.Add(this.DataListView);
            this.Controls.Add(this.EndBt);
            this.Controls.Add(this.DataReceptionBt);
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.Prof)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button DataReceptionBt;
        private System.Windows.Forms.Button EndBt;
        private System.Windows.Forms.ListView DataListView;
        private System.Windows.Forms.Button MemAllClr;
        private System.Windows.Forms.DataVisualization.Charting.Chart Prof;
        private System.Windows.Forms.Button DataSave;
        private System.Windows.Forms.Button DataLoad;
        private System.Windows.Forms.Button buDataPrint;
        private System.Windows.Forms.Button buFormPrint;
    }
}
