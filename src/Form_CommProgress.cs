/*
 * Small modal-style window that shows communication progress and lets the user request a stop. A
 * one-second Forms timer, started in the constructor, polls DS10Constants.GetProgressValue, moves
 * the progress bar and rewrites the label. Abort only sets a stop flag in DS10Constants, and
 * closing the form stops the timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS10;
using DS10.Properties;

namespace DS10
{
    public class Form_CommProgress : Form
    {
        /// <summary>
        /// Step by which the bar's Maximum grows whenever the count reaches it.
        /// </summary>
        private const int MAX_VALUE_BASE = 10000;

        private System.Windows.Forms.Timer mTimer;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button_Abort;

        public Form_CommProgress()
        {
            InitializeComponent();

            //ProgressBar初期化
            InitProgressBar();

            //timer初期化
            InitTimer();

            // Replaces the caption set in InitializeComponent. The Load handler later fills the
            // label and button texts from resources.
            this.Text = "Comunication message";
        }

        private void Form_CommProgress_Load(object sender, EventArgs e)
        {
            label1.Text = DS10.Properties.Resources.Form_CommProgress_Msg3;
            button_Abort.Text = DS10.Properties.Resources.Form_CommProgress_Msg4;
        }

        private void Form_CommProgress_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the polling so no tick touches the controls after the form has closed.
            mTimer.Stop();
        }

        /// <summary>
        /// ProgressBar Initialize
        /// </summary>
        private void InitProgressBar()
        {
            progressBar1.Minimum = 0;
            progressBar1.Maximum = MAX_VALUE_BASE;
            progressBar1.Value = 0;
        }

        /// <summary>
        /// timer初期化(Windows.Formsのタイマー)
        /// </summary>
        private void InitTimer()
        {
            mTimer = new System.Windows.Forms.Timer();
            mTimer.Tick += new System.EventHandler(OnTick_FormsTimer);

            //1秒ごとに呼び出す
            mTimer.Interval = 1000;
            // Ticks begin as soon as the form is constructed, before it is shown.
            mTimer.Start();
        }

        /// <summary>
        /// 進捗表示の更新
        /// </summary>
        private void OnTick_FormsTimer(object sender, EventArgs e)
        {
            int prevMax = progressBar1.Maximum;
            int cnt = DS10Constants.GetProgressValue();

            //Comm Entry Count
            if (cnt >= prevMax)
            {
                // Grows by one step per tick. For example, with a count of 10000 and a Maximum of
                // 10000, Maximum becomes 20000 and the value 10000. With a count of 25000 it
                // becomes 20000, the value is left unchanged, and the next tick reaches 30000.
                progressBar1.Maximum = prevMax + MAX_VALUE_BASE;
            }

            //MAX ~ Count
            if (cnt < progressBar1.Maximum)
            {
                progressBar1.Value = cnt;
            }
            
            DisplayMessage();
        }

        /// <summary>
        /// 通信停止要求
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Abort_Click(object sender, EventArgs e)
        {
            // This only raises the stop request. The form stays open and the timer keeps running.
            DS10Constants.CommPortStopIs(true);
        }

        public void DisplayMessage()
        {
            String wMsg = String.Format(DS10.Properties.Resources.Form_CommProgress_Msg1,progressBar1.Value);
            // Uses the bar's value, so the text lags the real count whenever the value was not
            // updated.
            String wMsg2 = DS10.Properties.Resources.Form_CommProgress_Msg2 + @" / " + wMsg + " --- (" + DS10Constants.PORT_NAME + ")";

            label1.Text = wMsg2;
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
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button_Abort = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(400, 31);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 48);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(400, 34);
            this.progressBar1.TabIndex = 4;
            // 
            // button_Abort
            // 
            this.button_Abort.Location = new System.Drawing.Point(157, 91);
            this.button_Abort.Name = "button_Abort";
            this.button_Abort.Size = new System.Drawing.Size(111, 35);
            this.button_Abort.TabIndex = 5;
            this.button_Abort.Text = "Abort";
            this.button_Abort.UseVisualStyleBackColor = true;
            this.button_Abort.Click += new System.EventHandler(this.button_Abort_Click);
            // 
            // Form_CommProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 132);
            this.ControlBox = false;
            this.Controls.Add(this.button_Abort);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Name = "Form_CommProgress";
            this.Text = "Form_CommProgress";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_CommProgress_FormClosed);
            this.Load += new System.EventHandler(this.Form_CommProgress_Load);
            this.ResumeLayout(false);
        }
    }
}
