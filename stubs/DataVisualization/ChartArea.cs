// A stand-in for the .NET Framework chart library (System.Windows.Forms.DataVisualization.Charting),
// written for the program: a chart area (plot position, axes, cursors) and how it paints itself.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea : ChartElement
    {
        private Color backColor = Color.Transparent;

        public ChartArea()
        {
            InnerPlotPosition = new ElementPosition { Parent = this };
            AxisX = new Axis(this, true);
            AxisY = new Axis(this, false);
            CursorX = new ChartCursor();
            CursorY = new ChartCursor();
        }

        public string Name { get; set; } = "";

        /// <summary>The colour of the plotting area.</summary>
        public Color BackColor { get { return backColor; } set { Set(ref backColor, value); } }

        /// <summary>Where the plotting area lies, in percent of the chart area (here the whole chart).</summary>
        public ElementPosition InnerPlotPosition { get; }

        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public ChartCursor CursorX { get; }
        public ChartCursor CursorY { get; }

        internal RectangleF PlotRectangle
        {
            get { return InnerPlotPosition.ToRectangle(GetChart().ClientSize); }
        }

        internal bool Contains(float x, float y)
        {
            RectangleF plot = PlotRectangle;
            return x >= plot.Left && x <= plot.Right && y >= plot.Top && y <= plot.Bottom;
        }

        /// <summary>
        /// Paints the plotting area, the grids, the given series (cut to the plotting area) and
        /// the axes with their labels.
        /// </summary>
        internal void Paint(Graphics g, IEnumerable<Series> series)
        {
            RectangleF plot = PlotRectangle;
            if (BackColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(BackColor))
                {
                    g.FillRectangle(brush, plot);
                }
            }

            AxisX.PaintGrid(g, AxisX.MinorGrid, plot);
            AxisY.PaintGrid(g, AxisY.MinorGrid, plot);
            AxisX.PaintGrid(g, AxisX.MajorGrid, plot);
            AxisY.PaintGrid(g, AxisY.MajorGrid, plot);

            GraphicsState state = g.Save();
            g.SetClip(plot, CombineMode.Intersect);
            foreach (Series s in series)
            {
                PaintSeries(g, s);
            }
            g.Restore(state);

            AxisX.PaintAxis(g, plot);
            AxisY.PaintAxis(g, plot);
        }

        private void PaintSeries(Graphics g, Series s)
        {
            List<double> xs = s.Points.XValues;
            List<double> ys = s.Points.YValues;

            // Only the points from the last one left of the view to the first one right of it
            // (the program's X is time, so it rises).
            int first = 0;
            int last = xs.Count - 1;
            while (first < last && xs[first + 1] <= AxisX.ViewMinimum)
            {
                first++;
            }
            while (last > first && xs[last - 1] >= AxisX.ViewMaximum)
            {
                last--;
            }
            if (last - first < 1)
            {
                return;
            }

            List<PointF> points = new List<PointF>();
            for (int i = first; i <= last; i++)
            {
                float x = (float)AxisX.ValueToPixelPosition(xs[i]);
                float y = (float)AxisY.ValueToPixelPosition(ys[i]);
                if (s.ChartType == SeriesChartType.StepLine && points.Count > 0)
                {
                    // A step line keeps the last value up to the next point's time.
                    points.Add(new PointF(x, points[points.Count - 1].Y));
                }
                points.Add(new PointF(x, y));
            }
            using (Pen pen = new Pen(s.Color))
            {
                g.DrawLines(pen, points.ToArray());
            }
        }
    }

    /// <summary>
    /// A position in percent. While Auto is true a fixed layout with room for the labels is used.
    /// </summary>
    public class ElementPosition : ChartElement
    {
        private bool auto = true;
        private float x, y, width, height;

        public bool Auto { get { return auto; } set { Set(ref auto, value); } }
        public float X { get { return x; } set { Set(ref x, value); } }
        public float Y { get { return y; } set { Set(ref y, value); } }
        public float Width { get { return width; } set { Set(ref width, value); } }
        public float Height { get { return height; } set { Set(ref height, value); } }

        internal RectangleF ToRectangle(Size size)
        {
            if (Auto)
            {
                return new RectangleF(size.Width * 0.10f, size.Height * 0.05f, size.Width * 0.85f, size.Height * 0.85f);
            }
            // The plot keeps inside the chart, with room on the right for the last axis label.
            float w = Math.Min(Width, 97f - X);
            float h = Math.Min(Height, 100f - Y);
            return new RectangleF(size.Width * X / 100f, size.Height * Y / 100f, size.Width * w / 100f, size.Height * h / 100f);
        }
    }

    /// <summary>
    /// The cursor of an axis: with IsUserSelectionEnabled (and the axis's ScaleView.Zoomable) a
    /// drag over the plotting area zooms that axis. The chart library calls this class Cursor;
    /// here it has another name, because Graph_UserControl imports both this namespace and
    /// System.Windows.Forms and calls Cursor.Position, which a second Cursor type makes ambiguous.
    /// </summary>
    public class ChartCursor
    {
        // Kept only: the stand-in draws no scroll bars.
        public bool AutoScroll { get; set; } = true;
        public bool IsUserSelectionEnabled { get; set; }
    }
}
