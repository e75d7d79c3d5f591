// A stand-in for the .NET Framework chart library (System.Windows.Forms.DataVisualization.Charting),
// written for the program: an axis (range, interval, zoomed view, grids, ticks and labels), with
// only the members the program uses.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Axis : ChartElement
    {
        private const float TickSize = 4;
        private static readonly Font LabelFont = new Font(FontFamily.GenericSansSerif, 8f);

        private readonly bool isX;
        private Color lineColor = Color.Black;
        private double minimum = 0;
        private double maximum = 100;
        private double interval = 0;

        internal Axis(ChartArea area, bool isX)
        {
            Parent = area;
            this.isX = isX;
            LabelStyle = new LabelStyle { Parent = this };
            MajorGrid = new Grid { Parent = this, Enabled = true };
            MinorGrid = new Grid { Parent = this };
            MajorTickMark = new TickMark { Parent = this };
            ScaleView = new AxisScaleView { Parent = this };
        }

        public Color LineColor { get { return lineColor; } set { Set(ref lineColor, value); } }
        public double Minimum { get { return minimum; } set { Set(ref minimum, value); } }
        public double Maximum { get { return maximum; } set { Set(ref maximum, value); } }

        /// <summary>The step of labels, ticks and grids; 0 means a fifth of the range.</summary>
        public double Interval { get { return interval; } set { Set(ref interval, value); } }

        // Kept only: the stand-in draws no axis title and labels in a fixed 8 pt font.
        public Color TitleForeColor { get; set; }
        public int LabelAutoFitMinFontSize { get; set; } = 6;
        public int LabelAutoFitMaxFontSize { get; set; } = 10;

        public LabelStyle LabelStyle { get; }
        public Grid MajorGrid { get; }
        public Grid MinorGrid { get; }
        public TickMark MajorTickMark { get; }
        public AxisScaleView ScaleView { get; }

        /// <summary>The range shown: the zoomed view, else Minimum to Maximum.</summary>
        internal double ViewMinimum
        {
            get { return ScaleView.IsZoomed ? ScaleView.ViewMinimum : Minimum; }
        }

        internal double ViewMaximum
        {
            get { return ScaleView.IsZoomed ? ScaleView.ViewMaximum : Maximum; }
        }

        /// <summary>The axis value at a pixel position of the chart control (X or Y after the axis).</summary>
        public double PixelPositionToValue(double position)
        {
            RectangleF plot = ((ChartArea)Parent).PlotRectangle;
            double share = isX ? (position - plot.Left) / plot.Width : (plot.Bottom - position) / plot.Height;
            return ViewMinimum + share * (ViewMaximum - ViewMinimum);
        }

        /// <summary>The pixel position in the chart control of an axis value; the drawing uses it too.</summary>
        public double ValueToPixelPosition(double value)
        {
            RectangleF plot = ((ChartArea)Parent).PlotRectangle;
            double share = (value - ViewMinimum) / (ViewMaximum - ViewMinimum);
            return isX ? plot.Left + share * plot.Width : plot.Bottom - share * plot.Height;
        }

        internal void PaintGrid(Graphics g, Grid grid, RectangleF plot)
        {
            if (!grid.Enabled)
            {
                return;
            }
            using (Pen pen = new Pen(grid.LineColor))
            {
                pen.DashStyle = ToDashStyle(grid.LineDashStyle);
                foreach (double value in Steps(grid.Interval > 0 ? grid.Interval : StepInterval))
                {
                    float p = (float)ValueToPixelPosition(value);
                    if (isX)
                    {
                        g.DrawLine(pen, p, plot.Top, p, plot.Bottom);
                    }
                    else
                    {
                        g.DrawLine(pen, plot.Left, p, plot.Right, p);
                    }
                }
            }
        }

        /// <summary>The axis line (bottom or left edge of the plot), its ticks and its labels.</summary>
        internal void PaintAxis(Graphics g, RectangleF plot)
        {
            using (Pen line = new Pen(LineColor))
            using (Pen tick = new Pen(MajorTickMark.LineColor))
            using (SolidBrush brush = new SolidBrush(LabelStyle.ForeColor))
            using (StringFormat format = new StringFormat())
            {
                if (isX)
                {
                    g.DrawLine(line, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Near;
                }
                else
                {
                    g.DrawLine(line, plot.Left, plot.Top, plot.Left, plot.Bottom);
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Center;
                }
                foreach (double value in Steps(StepInterval))
                {
                    float p = (float)ValueToPixelPosition(value);
                    string text = Math.Round(value, 6).ToString();
                    if (isX)
                    {
                        g.DrawLine(tick, p, plot.Bottom, p, plot.Bottom + TickSize);
                        g.DrawString(text, LabelFont, brush, p, plot.Bottom + TickSize + 1, format);
                    }
                    else
                    {
                        g.DrawLine(tick, plot.Left - TickSize, p, plot.Left, p);
                        g.DrawString(text, LabelFont, brush, plot.Left - TickSize - 1, p, format);
                    }
                }
            }
        }

        private static DashStyle ToDashStyle(ChartDashStyle style)
        {
            switch (style)
            {
                case ChartDashStyle.Dash: return DashStyle.Dash;
                case ChartDashStyle.DashDot: return DashStyle.DashDot;
                case ChartDashStyle.DashDotDot: return DashStyle.DashDotDot;
                case ChartDashStyle.Dot: return DashStyle.Dot;
                default: return DashStyle.Solid;
            }
        }

        private double StepInterval
        {
            get { return Interval > 0 ? Interval : (Maximum - Minimum) / 5; }
        }

        /// <summary>Minimum plus whole steps, those that lie in the view.</summary>
        private IEnumerable<double> Steps(double step)
        {
            double first = Minimum + Math.Ceiling((ViewMinimum - Minimum) / step - 1e-9) * step;
            for (int k = 0; first + k * step <= ViewMaximum + step * 1e-9; k++)
            {
                yield return first + k * step;
            }
        }
    }

    public class Grid : ChartElement
    {
        private bool enabled;
        private Color lineColor = Color.Black;
        private ChartDashStyle lineDashStyle = ChartDashStyle.Solid;
        private double interval;

        public bool Enabled { get { return enabled; } set { Set(ref enabled, value); } }
        public Color LineColor { get { return lineColor; } set { Set(ref lineColor, value); } }
        public ChartDashStyle LineDashStyle { get { return lineDashStyle; } set { Set(ref lineDashStyle, value); } }

        /// <summary>The grid's step; 0 means the axis's Interval.</summary>
        public double Interval { get { return interval; } set { Set(ref interval, value); } }
    }

    public class TickMark : ChartElement
    {
        private Color lineColor = Color.Black;

        public Color LineColor { get { return lineColor; } set { Set(ref lineColor, value); } }
    }

    public class LabelStyle : ChartElement
    {
        private Color foreColor = Color.Black;

        public Color ForeColor { get { return foreColor; } set { Set(ref foreColor, value); } }
    }

    /// <summary>
    /// The zoomed view of an axis. A drag over the plotting area sets it (see Chart);
    /// ZoomReset shows Minimum to Maximum again.
    /// </summary>
    public class AxisScaleView : ChartElement
    {
        public bool Zoomable { get; set; } = true;

        internal bool IsZoomed { get; private set; }
        internal double ViewMinimum { get; private set; }
        internal double ViewMaximum { get; private set; }

        internal void Zoom(double from, double to)
        {
            IsZoomed = true;
            ViewMinimum = Math.Min(from, to);
            ViewMaximum = Math.Max(from, to);
            Invalidate();
        }

        /// <summary>Shows the whole axis again. The stand-in keeps no stack of views, so every count resets all.</summary>
        public void ZoomReset(int numberOfViews)
        {
            IsZoomed = false;
            Invalidate();
        }
    }
}
