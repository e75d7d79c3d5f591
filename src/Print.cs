using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DS10.Properties;

namespace DS10
{
    /// <summary>
    /// Data Print: one page with the title, the logo, the date, the profile chart and the seven
    /// results. The page is laid out from MarginBounds, since a printer's VisibleClipBounds can be
    /// empty.
    /// </summary>
    public class Print
    {
        /// <summary>
        /// [DATA PRINT] 印刷ダイアログから印刷する
        /// </summary>
        public void DataPrint()
        {
            if (!IsData())
            {
                return;
            }

            PrintDocument doc = new PrintDocument();
            doc.PrintPage += new PrintPageEventHandler(Print_PrintPage);
            PrintDialog pdlg = new PrintDialog();
            pdlg.Document = doc;
            if (pdlg.ShowDialog() == DialogResult.OK)
            {
                doc.Print();
            }
        }

        /// <summary>
        /// [DATA PRINT] 印刷プレビュー
        /// </summary>
        public void DataPrintPreView()
        {
            if (!IsData())
            {
                return;
            }

            PrintDocument doc = new PrintDocument();
            doc.PrintPage += new PrintPageEventHandler(Print_PrintPage);
            PrintPreviewDialog pdlg = new PrintPreviewDialog();
            pdlg.WindowState = FormWindowState.Maximized;

            pdlg.Document = doc;
            if (pdlg.ShowDialog() == DialogResult.OK)
            {
                doc.Print();
            }
        }

        /// <summary>
        /// Same test and message as the form print: a size below 1 is no data.
        /// </summary>
        private bool IsData()
        {
            if (DS10Constants.GetRcvDataSize() < 1)
            {
                MessageBox.Show(Resources.ErrorMessage2,
                                Resources.ErrorMessage1,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws text in 15 point bold as outlines. A printer places outlines as it places the lines
        /// and images, while its own text drawing lands enlarged and out of place under mono.
        /// </summary>
        private void DrawText(Graphics g, string text, float x, float y)
        {
            GraphicsPath path = new GraphicsPath();
            // The page is laid out in hundredths of an inch, and a point is 1/72 inch.
            path.AddString(text, SystemFonts.DefaultFont.FontFamily, (int)FontStyle.Bold, 15 * 100f / 72f, new PointF(x, y), StringFormat.GenericDefault);
            g.FillPath(Brushes.Black, path);
            path.Dispose();
        }

        /// <summary>
        /// データ印刷の際のPrintPage Event
        /// </summary>
        private void Print_PrintPage(object sender, PrintPageEventArgs e)
        {
            const int Rectangle_X = 540;
            const int Rectangle_Y = 30;
            const int Margin_X2 = 280;

            Rectangle page = e.MarginBounds;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Title and logo
            DrawText(e.Graphics, Resources.Version, page.Left + 3, page.Top + 20);
            Bitmap bitmapLogo = new Bitmap(Resources.IxmetorLogo);
            e.Graphics.DrawImage(bitmapLogo, page.Right - 150, page.Top, 150, 50);

            // Profile chart, to the page width, below the title
            int yPos = page.Top + 70;
            Chart chart = DS10Constants.GetPrintChart();
            Bitmap chartImage = new Bitmap(chart.Width, chart.Height);
            chart.DrawToBitmap(chartImage, new Rectangle(0, 0, chart.Width, chart.Height));
            // Fitted into the page width and half its height, keeping the chart's proportions.
            double scale = Math.Min((double)page.Width / chart.Width, page.Height / 2.0 / chart.Height);
            int height = (int)(chart.Height * scale);
            e.Graphics.DrawImage(chartImage, page.Left, yPos, (int)(chart.Width * scale), height);
            chartImage.Dispose();
            yPos += height + 20;

            // Results: a heading row with the date, then one row per result, as the list shows
            // them
            int xPos = page.Left;
            for (int i = 0; i < 9; i++)
            {
                e.Graphics.DrawLine(Pens.Black, xPos, yPos + Rectangle_Y * i, xPos + Rectangle_X, yPos + Rectangle_Y * i);
            }
            e.Graphics.DrawLine(Pens.Black, xPos, yPos, xPos, yPos + Rectangle_Y * 8);
            e.Graphics.DrawLine(Pens.Black, xPos + Margin_X2, yPos, xPos + Margin_X2, yPos + Rectangle_Y * 8);
            e.Graphics.DrawLine(Pens.Black, xPos + Rectangle_X, yPos, xPos + Rectangle_X, yPos + Rectangle_Y * 8);

            DrawText(e.Graphics, Resources.ItemT, xPos + 3, yPos + 5);
            DrawText(e.Graphics, DateTime.Now.ToString(), xPos + Margin_X2 + 3, yPos + 5);

            string[] titles = { Resources.Item1, Resources.Item2, Resources.Item3, Resources.Item4, Resources.Item5, Resources.Item6, Resources.Item7 };
            // The run time has no unit, items 1 to 3 are temperatures and 4 to 6 times.
            string[] units = { "", Resources.UnitDeg, Resources.UnitDeg, Resources.UnitDeg, Resources.UnitSec, Resources.UnitSec, Resources.UnitSec };
            string[] values = DS10Constants.GetAnalyzeDataItem().Item;
            for (int i = 0; i < titles.Length; i++)
            {
                DrawText(e.Graphics, titles[i], xPos + 3, yPos + Rectangle_Y * (i + 1) + 5);
                DrawText(e.Graphics, values[i] + units[i], xPos + Margin_X2 + 3, yPos + Rectangle_Y * (i + 1) + 5);
            }
        }
    }
}
