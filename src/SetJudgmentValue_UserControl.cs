/*
 * Shows the five judgment items of the shared analyze data in a four-column list: a label column,
 * then value, range and range-type columns, and lets the user edit the last three in place. The
 * constructor fills the row labels and per-language column widths. The Load handler styles the
 * title and list and adds the columns, and DrawListValue rebuilds every row from
 * DS10Constants.GetAnalyzeDataItem. A left click on column 1 or 2 opens a text box and a click on
 * column 3 opens a combo box. Their finish events write to the shared item and redraw, so the grid
 * always shows the item's stored values.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DS10
{
    /// <summary>
    /// SetJudgmentValue_UserControl の概要の説明です。
    /// </summary>
    public class SetJudgmentValue_UserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Row count. DrawListValue adds exactly this many rows, and SetDBValue writes entry i into
        /// row i, so each value list must have no more entries than this.
        /// </summary>
        private const int LIST_ITEM_NO = 5;
        private const int LIST_COLUMN_NO = 4;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listView1;

        private string[] LIST_ITEM = new string[LIST_ITEM_NO];
        /// <summary>
        /// Per-column widths. InitListItem fills them by language, and UpdateListViewSize later
        /// replaces the last one with the leftover width.
        /// </summary>
        private int[] LIST_WIDTH = new int[LIST_COLUMN_NO];

        public SetJudgmentValue_UserControl()
        {
            // この呼び出しは、Windows.Forms フォーム デザイナで必要です。
            InitializeComponent();

            this.BackColor = DS10Constants.TAB2_COLOR;

            // Must run before Load, because MakeListView reads LIST_WIDTH when it adds the
            // columns.
            InitListItem();
        }

        private void SetJudgmentValue_UserControl_Load(object sender, System.EventArgs e)
        {
            MakeListView();
        }

        private void InitListItem()
        {
            // The first three rows get the getFormatUnit(0) unit and the last two the
            // getFormatUnit(1) unit.
            LIST_ITEM[0] = Properties.Resources.Item2 + DS10Constants.getFormatUnit(0);
            LIST_ITEM[1] = Properties.Resources.Item3 + DS10Constants.getFormatUnit(0);
            LIST_ITEM[2] = Properties.Resources.Item4 + DS10Constants.getFormatUnit(0);
            LIST_ITEM[3] = Properties.Resources.Item5 + DS10Constants.getFormatUnit(1);
            LIST_ITEM[4] = Properties.Resources.Item6 + DS10Constants.getFormatUnit(1);

            // Japanese and Chinese share widths; any other language widens the label column to
            // 220.
            if (DS10Constants.GetLang()==DS10Constants.OS_LANG_JP)
            {
                LIST_WIDTH[0] = 200;
                LIST_WIDTH[1] = 100;
                LIST_WIDTH[2] = 100;
                LIST_WIDTH[3] = 100;
            }
            else if (DS10Constants.GetLang() == DS10Constants.OS_LANG_CH)
            {
                LIST_WIDTH[0] = 200;
                LIST_WIDTH[1] = 100;
                LIST_WIDTH[2] = 100;
                LIST_WIDTH[3] = 100;
            }
            else
            {
                LIST_WIDTH[0] = 220;
                LIST_WIDTH[1] = 100;
                LIST_WIDTH[2] = 100;
                LIST_WIDTH[3] = 100;
            }
        }

        private void MakeListView()
        {
            int xPos = 0;
            int yPos = 0;
            int width = 160;
            int lineHeight = 20;
            Font f = new System.Drawing.Font(DS10Constants.GetFontName(), DS10Constants.CTRL_FONT_SIZE, System.Drawing.FontStyle.Bold);

            label1.Font = f;
            label1.ForeColor = Color.Black;
            label1.BackColor = DS10Constants.TAB2_COLOR;
            label1.AutoSize = false;
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label1.Bounds = new Rectangle(xPos, yPos, width, lineHeight);
            label1.Text = Properties.Resources.SetJudgement_Title1;
            label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.Sorting = System.Windows.Forms.SortOrder.None;
            listView1.View = System.Windows.Forms.View.Details;
            listView1.LabelEdit = false;

            // Columns are appended, so this method must run only once, which it does from the Load
            // handler.
            listView1.Columns.Add(Properties.Resources.SetJudgmentValue_ListTitle1,
               LIST_WIDTH[0], HorizontalAlignment.Center); // 項目
            listView1.Columns.Add(Properties.Resources.SetJudgmentValue_ListTitle2,
                LIST_WIDTH[1], HorizontalAlignment.Center); // 基準値
            listView1.Columns.Add(Properties.Resources.SetJudgmentValue_ListTitle3,
                LIST_WIDTH[2], HorizontalAlignment.Center); // 許容差範囲
            listView1.Columns.Add(Properties.Resources.SetJudgmentValue_ListTitle4,
                LIST_WIDTH[3], HorizontalAlignment.Center); // 範囲指定

            Font sFont = new System.Drawing.Font(DS10Constants.GetFontName(), DS10Constants.LIST_VIEW_FONT_SIZE, System.Drawing.FontStyle.Regular);
            listView1.Font = sFont;
            // On the large-screen setting the font set just above is replaced with a smaller size.
            if (DS10Constants.IS_WIN7_BIG_SCREEN) // 20231115
            {
                listView1.Font = new System.Drawing.Font(DS10Constants.GetFontName(), DS10Constants.WIN7_BIG_SCREEN_FONT_SIZE);
            }

            xPos = 0;
            yPos = 30;
            lineHeight = 120;
            // The list is 540 wide for Japanese and Chinese and 560 otherwise, 20 more to match
            // the wider label column.
            if (DS10Constants.GetLang()==DS10Constants.OS_LANG_JP)
            {
                width = 540;
            }
            else if (DS10Constants.GetLang() == DS10Constants.OS_LANG_CH)
            {
                width = 540;
            }
            else
            {
                width = 560;
            }
            listView1.Bounds = new Rectangle(xPos, yPos, width, lineHeight);

            DisplayDefData();
        }

        private void DisplayDefData()
        {
            DrawListValue();
        }

        private void DrawListValue()
        {
            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            ArrayList arrayList;

            if (listView1.Items.Count > 0)
            {
                listView1.Items.Clear();
            }

            // Rows start with only their label. The three SetDBValue calls below then append one
            // subitem per row in order, so value, range and range type must be added in this
            // sequence to land in columns 1, 2 and 3.
            for (int i = 0; i < LIST_ITEM_NO; i++)
            {
                listView1.Items.Add(LIST_ITEM[i]);
            }

            arrayList = new ArrayList();
            item.GetValue(arrayList);
            CheckArrayList(arrayList);
            SetDBValue(arrayList);

            item.GetRange(arrayList);
            CheckArrayList(arrayList);
            SetDBValue(arrayList);

            // Range-type codes skip CheckArrayList, which would rewrite "1" as "1.0".
            item.GetRangeType(arrayList);

            SetDBValue(arrayList);
        }

        private void CheckArrayList(ArrayList arrayList)
        {
            // Rewrites each non-empty entry with one decimal: "12" becomes "12.0", "3.14" becomes
            // "3.1", and unparsable text becomes "0.0". Empty entries stay empty.
            string str = string.Empty;
            double num = 0.0;
            for (int i=0; i<arrayList.Count;i++)
            {
                str = arrayList[i].ToString();
                if (str.Length > 0)
                {
                    num = DS10Constants.getStringToDouble(str);
                    arrayList[i] = string.Format("{0:f1}", num);
                }
            }
        }

        private void input_FinishInput(object sender, ListViewInputBox.InputEventArgs e)
        {
            int Row = e.index;
            int Col = e.subitem_index;
            string Title = e.Title;
            string str = e.data;
            double num = 0.0;

            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();

            // Column 1 stores the value and column 2 the range. Both are normalised to one decimal
            // first, so "5" is saved as "5.0".
            if (1 == Col)
            {
                num = DS10Constants.getStringToDouble(str);
                str = string.Format("{0:f1}", num);

                item.SetValue(Row, str);
                DrawListValue();
            }
            else if (2 == Col)
            {
                num = DS10Constants.getStringToDouble(str);
                str = string.Format("{0:f1}", num);

                item.SetRange(Row, str);

                DrawListValue();
            }
        }

        /// <summary>
        /// Text that matches none of the three localised range-type strings is stored as
        /// RANGE_TYPE_PM, since changeRangeType starts at 0.
        /// </summary>
        private void input_FinishInputComboBox(object sender, ListViewInputComboBox.InputComboBoxEventArgs e)
        {
            int Row = e.index;
            int Col = e.subitem_index;
            string Title = e.Title;
            string str = e.data;

            AnalyzeDataItem item = DS10Constants.GetAnalyzeDataItem();
            int changeRangeType = 0;

            if (3 == Col)
            {
                bool isRangeValueChangeCheck = false;
                if (str.Equals(Properties.Resources.RANGE_TYPE_PM_STR))
                {
                    changeRangeType = DS10Constants.RANGE_TYPE_PM;
                    isRangeValueChangeCheck = false;
                }
                else if (str.Equals(Properties.Resources.RANGE_TYPE_MAX_STR))
                {
                    changeRangeType = DS10Constants.RANGE_TYPE_MAX;
                    isRangeValueChangeCheck = true;
                }
                else if (str.Equals(Properties.Resources.RANGE_TYPE_MIN_STR))
                {
                    changeRangeType = DS10Constants.RANGE_TYPE_MIN;
                    isRangeValueChangeCheck = true;
                }

                // The code is saved as its digit string, the same form GetRangeTypeStr compares
                // against.
                item.SetRangeType(Row, changeRangeType.ToString());
                // Choosing max or min resets that row's range to "0". Choosing plus/minus keeps
                // the existing range.
                if (isRangeValueChangeCheck)
                {
                    string range = "0";
                    item.SetRange(Row, range);
                }

                DrawListValue();
            }
        }

        private void listView1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // Retrieve the object that was clicked on.
            ListViewHitTestInfo info = listView1.HitTest(e.X, e.Y);

            // SubItem is null when the click lands outside any cell, and such clicks are ignored.
            if (info.SubItem != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Determine which list column was clicked:
                    int iColumnNumber = info.Item.SubItems.IndexOf(info.SubItem);

                    // Column 0 holds the fixed labels and is never edited. Columns 1 and 2 get a
                    // text box, and column 3 (LIST_COLUMN_NO - 1) gets the range-type combo box.
                    if (0 < iColumnNumber && iColumnNumber < LIST_COLUMN_NO - 1)
                    {
                        // Launch the in-place editing user control to edit the subitem label: 
                        ListViewInputBox input = new ListViewInputBox(listView1, info.Item, iColumnNumber);

                        // Assign a function to the user control's FinishInput event:
                        input.FinishInput += new ListViewInputBox.InputEventHandler(input_FinishInput);

                        // Display the user control at the position of the clicked subitem:
                        input.Show();
                    }
                    else if (LIST_COLUMN_NO - 1 == iColumnNumber)
                    {
                        // Launch the in-place editing user control to edit the subitem label: 
                        ListViewInputComboBox input2 = new ListViewInputComboBox(listView1, info.Item, iColumnNumber);

                        // Assign a function to the user control's FinishInput event:
                        input2.FinishInput += new ListViewInputComboBox.InputComboBoxEventHandler(input_FinishInputComboBox);

                        // Display the user control at the position of the clicked subitem:
                        input2.Show();
                    }
                }
            }
        }

        public void UpDateListView()
        {
            DrawListValue();
        }

        private void SetDBValue(ArrayList arrayList)
        {
            // A list with fewer than four entries adds nothing. Otherwise entry i is appended to
            // row i.
            if (arrayList.Count < LIST_COLUMN_NO)
            {
                return;
            }

            for (int i = 0; i < arrayList.Count; i++)
            {
                listView1.Items[i].SubItems.Add(arrayList[i].ToString());
            }
        }

        private void listView1_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
        {
            // Cancels every user resize and keeps the current width, so column widths change only
            // through UpdateListViewSize.
            e.NewWidth = listView1.Columns[e.ColumnIndex].Width;
            e.Cancel = true;
        }

        /// <summary>
        /// Returns early when parentWidth is zero or less, or while fewer than three columns exist.
        /// The last column takes whatever width the first three leave: with the Japanese widths and
        /// a parent 600 wide it gets 600 - 400 = 200.
        /// </summary>
        public void UpdateListViewSize(int parentWidth, int parentHeight)
        {
            int sumSize = 0;
            int plusValue = 0;

            if (parentWidth <= 0)
            {
                return;
            }

            if (listView1.Columns.Count < LIST_COLUMN_NO - 1)
            {
                return;
            }

            listView1.Width = parentWidth + 4;
            LIST_WIDTH[LIST_COLUMN_NO - 1] = parentWidth - (LIST_WIDTH[0] + LIST_WIDTH[1] + LIST_WIDTH[2]);
            listView1.Columns[LIST_COLUMN_NO - 1].Width = LIST_WIDTH[LIST_COLUMN_NO - 1];

            sumSize = 0;
            for (int i = 0; i < listView1.Items.Count; i++)
            {
                sumSize += listView1.Items[i].Bounds.Height;
            }
            plusValue = 28;
            // Height is the sum of all row heights plus a fixed 28 pixels.
            listView1.Height = sumSize + plusValue;
        }


        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Set Judgment Value";
            // 
            // listView1
            // 
            this.listView1.Location = new System.Drawing.Point(19, 28);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(385, 109);
            this.listView1.TabIndex = 8;
            this.listView1.TabStop = false;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView1_ColumnWidthChanging);
            this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
            // 
            // SetJudgmentValue_UserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle; // 20230629
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.Name = "SetJudgmentValue_UserControl";
            this.Size = new System.Drawing.Size(428, 158);
            this.Load += new System.EventHandler(this.SetJudgmentValue_UserControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
