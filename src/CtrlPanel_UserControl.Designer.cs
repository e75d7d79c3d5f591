namespace DS10
{
    partial class CtrlPanel_UserControl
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.DataReceptionBt = new System.Windows.Forms.Button();
            this.DataSave = new System.Windows.Forms.Button();
            this.DataLoad = new System.Windows.Forms.Button();
            this.MemAllClr = new System.Windows.Forms.Button();
            this.buDataPrint = new System.Windows.Forms.Button();
            this.buFormPrint = new System.Windows.Forms.Button();
            this.EndBt = new System.Windows.Forms.Button();
            this.checkBox_DualGraph = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // DataReceptionBt
            // 
            this.DataReceptionBt.Font = new System.Drawing.Font("MS UI Gothic", 14.25F);
            this.DataReceptionBt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DataReceptionBt.Location = new System.Drawing.Point(9, 14);
            this.DataReceptionBt.Name = "DataReceptionBt";
            this.DataReceptionBt.Size = new System.Drawing.Size(180, 70);
            this.DataReceptionBt.TabIndex = 1;
            this.DataReceptionBt.Text = "Data Reception";
            this.DataReceptionBt.UseVisualStyleBackColor = true;
            this.DataReceptionBt.Click += new System.EventHandler(this.DataReceptionBt_Click);
            // 
            // DataSave
            // 
            this.DataSave.Font = new System.Drawing.Font("MS UI Gothic", 14.25F);
            this.DataSave.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DataSave.Location = new System.Drawing.Point(204, 14);
            this.DataSave.Name = "DataSave";
            this.DataSave.Size = new System.Drawing.Size(165, 30);
            this.DataSave.TabIndex = 8;
            this.DataSave.Text = "Data Save";
            this.DataSave.UseVisualStyleBackColor = true;
            this.DataSave.Click += new System.EventHandler(this.DataSave_Click);
            // 
            // DataLoad
            // 
            this.DataLoad.Font = new System.Drawing.Font("MS UI Gothic", 14.25F);
            this.DataLoad.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.DataLoad.Location = new System.Drawing.Point(204, 52);
            this.DataLoad.Name = "DataLoad";
            this.DataLoad.Size = new System.Drawing.Size(165, 30);
            this.DataLoad.TabIndex = 9;
            this.DataLoad.Text = "Data Load";
            this.DataLoad.UseVisualStyleBackColor = true;
            this.DataLoad.Click += new System.EventHandler(this.DataLoad_Click);
            // 
            // MemAllClr
            // 
            this.MemAllClr.Font = new System.Drawing.Font("MS UI Gothic", 14.25F);
            this.MemAllClr.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.MemAllClr.Location = new System.Drawing.Point(9, 107);
            this.MemAllClr.Name = "MemAllClr";
            this.MemAllClr.Size = new System.Drawing.Size(360, 41);
            this.MemAllClr.TabIndex = 10;
            this.MemAllClr.Text = "Erase the memory";
            this.MemAllClr.UseVisualStyleBackColor = true;
            this.MemAllClr.Click += new System.EventHandler(this.MemAllClr_Click);
            // 
            // buDataPrint
            // 
            this.buDataPrint.Font = new System.Drawing.Font("MS UI Gothic", 14.25F);
            this.buDataPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buDataPrint.Location = new System.Drawing.Point(9, 160);
            this.buDataPrint.Name = "buDataPrint";
            this.buDataPrint.Size = new System.Drawing.Size(175, 41);
            this.buDataPrint.TabIndex = 11;
            this.buDataPrint.Text = "Data Print";
            this.buDataPrint.UseVisualStyleBackColor = true;
            this.buDataPrint.Click += new System.EventHandler(this.buDataPrint_Click);
            // 
            // buFormPrint
            // 
            this.buFormPrint.Font = new System.Drawing.Font("MS UI Gothic", 14.25F);
            this.buFormPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buFormPrint.Location = new System.Drawing.Point(194, 160);
            this.buFormPrint.Name = "buFormPrint";
            this.buFormPrint.Size = new System.Drawing.Size(175, 41);
            this.buFormPrint.TabIndex = 12;
            this.buFormPrint.Text = "Form Print";
            this.buFormPrint.UseVisualStyleBackColor = true;
            this.buFormPrint.Click += new System.EventHandler(this.buFormPrint_Click);
            // 
            // EndBt
            // 
            this.EndBt.Font = new System.Drawing.Font("MS UI Gothic", 14.25F);
            this.EndBt.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.EndBt.Location = new System.Drawing.Point(9, 217);
            this.EndBt.Name = "EndBt";
            this.EndBt.Size = new System.Drawing.Size(360, 40);
            this.EndBt.TabIndex = 13;
            this.EndBt.Text = "Quit";
            this.EndBt.UseVisualStyleBackColor = true;
            this.EndBt.Click += new System.EventHandler(this.EndBt_Click);
            // 
            // checkBox_DualGraph
            // 
            this.checkBox_DualGraph.AutoSize = true;
            this.checkBox_DualGraph.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBox_DualGraph.Location = new System.Drawing.Point(205, 86);
            this.checkBox_DualGraph.Name = "checkBox_DualGraph";
            this.checkBox_DualGraph.Size = new System.Drawing.Size(81, 16);
            this.checkBox_DualGraph.TabIndex = 15;
            this.checkBox_DualGraph.Text = "Dual Graph";
            this.checkBox_DualGraph.UseVisualStyleBackColor = true;
            this.checkBox_DualGraph.Click += new System.EventHandler(this.checkBox_DualGraph_Click);
            // 
            // CtrlPanel_UserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.checkBox_DualGraph);
            this.Controls.Add(this.EndBt);
            this.Controls.Add(this.buFormPrint);
            this.Controls.Add(this.buDataPrint);
            this.Controls.Add(this.MemAllClr);
            this.Controls.Add(this.DataLoad);
            this.Controls.Add(this.DataSave);
            this.Controls.Add(this.DataReceptionBt);
            this.Name = "CtrlPanel_UserControl";
            this.Size = new System.Drawing.Size(380, 272);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button DataReceptionBt;
        private System.Windows.Forms.Button DataSave;
        private System.Windows.Forms.Button DataLoad;
        private System.Windows.Forms.Button MemAllClr;
        private System.Windows.Forms.Button buDataPrint;
        private System.Windows.Forms.Button buFormPrint;
        private System.Windows.Forms.Button EndBt;
        private System.Windows.Forms.CheckBox checkBox_DualGraph;
    }
}
