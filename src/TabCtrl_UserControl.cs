using System;
using System.Drawing;
using System.Windows.Forms;
using DS10.Properties;

namespace DS10
{
    /// <summary>
    /// Tab strip at the top left of MainForm. MakeTabCtrl creates the two pages as child forms of
    /// MainForm, and a click on a header shows that page and hides the other.
    /// </summary>
    public class TabCtrl_UserControl : UserControl
    {
        private MainForm mMainForm;

        /// <summary>
        /// 測定タブ / 設定タブ (null until MakeTabCtrl)
        /// </summary>
        private Tab1_Form mTab1;
        private Tab2_Form mTab2;

        private Label mTabHeader1;
        private Label mTabHeader2;

        #region コンストラクタ
        public TabCtrl_UserControl(MainForm mainForm)
        {
            mMainForm = mainForm;
            this.Bounds = new Rectangle(0, 0, DS10Constants.TAB_CTRL_WIDTH, DS10Constants.TAB_CTRL_HEIGHT);
            this.BackColor = DS10Constants.TAB1_COLOR;

            mTabHeader1 = MakeTabHeader(Resources.TabCtrl_Tab1, DS10Constants.TAB1_COLOR, (int)DS10Constants.TAB.TAB1);
            mTabHeader2 = MakeTabHeader(Resources.TabCtrl_Tab2, DS10Constants.TAB2_COLOR, (int)DS10Constants.TAB.TAB2);
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// Creates both pages over the MainForm's client area and shows page 1. Tab1_Form's
        /// handlers cast Parent to MainForm, so the pages are children of the MainForm itself.
        /// </summary>
        public void MakeTabCtrl()
        {
            mTab1 = new Tab1_Form();
            mTab1.BackColor = DS10Constants.TAB1_COLOR;
            InitTabForm(mTab1);

            mTab2 = new Tab2_Form();
            InitTabForm(mTab2);

            ShowTab1();
        }

        /// <summary>
        /// Called from MainForm_Resize, also before MakeTabCtrl has made the pages.
        /// </summary>
        public void ReSizeMainForm(int width, int height)
        {
            if (mTab1 == null || mTab2 == null)
            {
                return;
            }

            mTab1.Bounds = mMainForm.ClientRectangle;
            mTab2.Bounds = mMainForm.ClientRectangle;

            if (mTab2.Visible)
            {
                ShowTab2();
            }
            else
            {
                ShowTab1();
            }
        }

        public void UpDateListView()
        {
            if (mTab1 != null)
            {
                mTab1.UpDateListView();
            }
        }
        #endregion

        #region 内部メソッド
        private Label MakeTabHeader(string text, Color color, int index)
        {
            Label header = new Label();
            header.AutoSize = false;
            header.Bounds = new Rectangle(DS10Constants.TAB_WIDTH * index, 0, DS10Constants.TAB_WIDTH, DS10Constants.TAB_HEIGHT);
            header.BackColor = color;
            header.BorderStyle = BorderStyle.FixedSingle;
            header.TextAlign = ContentAlignment.MiddleCenter;
            header.Font = new Font(DS10Constants.GetFontName(), DS10Constants.CTRL_FONT_SIZE, FontStyle.Bold);
            header.Text = text;
            header.Click += new EventHandler(TabHeader_Click);
            this.Controls.Add(header);
            return header;
        }

        private void InitTabForm(Form page)
        {
            page.TopLevel = false;
            page.FormBorderStyle = FormBorderStyle.None;
            page.Parent = mMainForm;
            page.Bounds = mMainForm.ClientRectangle;
        }

        private void TabHeader_Click(object sender, EventArgs e)
        {
            if (sender == mTabHeader1)
            {
                ShowTab1();
            }
            else
            {
                ShowTab2();
            }
        }

        /// <summary>
        /// The page is laid out again each time it is shown, so the Dual Graph box follows the
        /// setting made on page 2. The relayout hides the second graph, and StartDualGraph puts it
        /// back as the box says; judgement values changed on page 2 show once the list is redrawn.
        /// </summary>
        private void ShowTab1()
        {
            mTab2.Hide();
            mTab1.Show();
            this.BackColor = DS10Constants.TAB1_COLOR;

            // The user controls build their list columns on Load, so the layout runs once the
            // page is shown.
            mTab1.InitUserCtrl();
            mTab1.StartDualGraph();
            if (DS10Constants.GetAnalyzeDataItem().IsData())
            {
                mTab1.UpDateListView();
            }
            mTab1.SendToBack();
        }

        private void ShowTab2()
        {
            mTab1.Hide();
            mTab2.Show();
            this.BackColor = DS10Constants.TAB2_COLOR;

            mTab2.InitUserCtrl();
            // Showing a page raises it over the strip, so the page goes to the back.
            mTab2.SendToBack();
        }
        #endregion
    }
}
