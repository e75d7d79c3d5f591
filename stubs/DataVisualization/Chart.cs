// A stand-in for the .NET Framework chart library (System.Windows.Forms.DataVisualization.Charting),
// written for the program: the chart control. It paints its chart areas and series in OnPaint,
// raises PostPaint on top, answers HitTest and zooms by a drag over the plotting area.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private AntiAliasingStyles antiAliasing = AntiAliasingStyles.All;

        // The drag of a zoom selection: the area it started in, and where it started and is now.
        private ChartArea dragArea;
        private Point dragStart;
        private Point dragEnd;

        public Chart()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartNamedElementCollection<ChartArea>(this);
            Legends = new ChartNamedElementCollection<Legend>(this);
            Series = new ChartNamedElementCollection<Series>(this);
        }

        public ChartNamedElementCollection<ChartArea> ChartAreas { get; }
        public ChartNamedElementCollection<Legend> Legends { get; }
        public ChartNamedElementCollection<Series> Series { get; }

        public AntiAliasingStyles AntiAliasing
        {
            get { return antiAliasing; }
            set { antiAliasing = value; Invalidate(); }
        }

        /// <summary>Raised after the chart is painted, with the same Graphics, to draw on top of it.</summary>
        public event EventHandler<ChartPaintEventArgs> PostPaint;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// One result: PlottingArea with its chart area when (x, y) lies in a plotting area,
        /// else Nothing.
        /// </summary>
        public HitTestResult[] HitTest(int x, int y, bool ignoreTransparent, params ChartElementType[] requestedElement)
        {
            HitTestResult result = new HitTestResult();
            foreach (ChartArea area in ChartAreas)
            {
                if (area.Contains(x, y))
                {
                    result.ChartElementType = ChartElementType.PlottingArea;
                    result.ChartArea = area;
                    break;
                }
            }
            return new HitTestResult[] { result };
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = (AntiAliasing & AntiAliasingStyles.Graphics) != 0 ? SmoothingMode.AntiAlias : SmoothingMode.None;
            g.TextRenderingHint = (AntiAliasing & AntiAliasingStyles.Text) != 0 ? TextRenderingHint.AntiAlias : TextRenderingHint.SingleBitPerPixelGridFit;

            using (SolidBrush brush = new SolidBrush(BackColor))
            {
                g.FillRectangle(brush, ClientRectangle);
            }
            foreach (ChartArea area in ChartAreas)
            {
                // A series with no chart area named is drawn in the first one.
                area.Paint(g, Series.Where(s => s.ChartArea == area.Name || (s.ChartArea == "" && area == ChartAreas[0])));
            }
            if (dragArea != null)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(96, Color.LightGray)))
                {
                    g.FillRectangle(brush, SelectionRectangle());
                }
            }

            PostPaint?.Invoke(this, new ChartPaintEventArgs(new ChartGraphics(g)));
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            foreach (ChartArea area in ChartAreas)
            {
                if ((CanSelectX(area) || CanSelectY(area)) && area.Contains(e.X, e.Y))
                {
                    dragArea = area;
                    dragStart = e.Location;
                    dragEnd = e.Location;
                    break;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragArea != null)
            {
                dragEnd = e.Location;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragArea == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            dragEnd = e.Location;
            RectangleF rect = SelectionRectangle();
            Axis axisX = dragArea.AxisX;
            Axis axisY = dragArea.AxisY;
            // Both views are worked out before either changes; a selection of under 3 pixels
            // (a click) zooms nothing.
            bool zoomX = CanSelectX(dragArea) && rect.Width >= 3;
            bool zoomY = CanSelectY(dragArea) && rect.Height >= 3;
            double x1 = axisX.PixelPositionToValue(rect.Left), x2 = axisX.PixelPositionToValue(rect.Right);
            double y1 = axisY.PixelPositionToValue(rect.Bottom), y2 = axisY.PixelPositionToValue(rect.Top);
            if (zoomX)
            {
                axisX.ScaleView.Zoom(x1, x2);
            }
            if (zoomY)
            {
                axisY.ScaleView.Zoom(y1, y2);
            }
            dragArea = null;
            Invalidate();
        }

        private static bool CanSelectX(ChartArea area)
        {
            return area.AxisX.ScaleView.Zoomable && area.CursorX.IsUserSelectionEnabled;
        }

        private static bool CanSelectY(ChartArea area)
        {
            return area.AxisY.ScaleView.Zoomable && area.CursorY.IsUserSelectionEnabled;
        }

        /// <summary>
        /// The dragged rectangle, held inside the plotting area; along an axis that cannot be
        /// selected it spans the whole plotting area.
        /// </summary>
        private RectangleF SelectionRectangle()
        {
            RectangleF plot = dragArea.PlotRectangle;
            float left = plot.Left, right = plot.Right, top = plot.Top, bottom = plot.Bottom;
            if (CanSelectX(dragArea))
            {
                left = Math.Max(plot.Left, Math.Min(dragStart.X, dragEnd.X));
                right = Math.Min(plot.Right, Math.Max(dragStart.X, dragEnd.X));
            }
            if (CanSelectY(dragArea))
            {
                top = Math.Max(plot.Top, Math.Min(dragStart.Y, dragEnd.Y));
                bottom = Math.Min(plot.Bottom, Math.Max(dragStart.Y, dragEnd.Y));
            }
            return RectangleF.FromLTRB(left, top, right, bottom);
        }
    }
}
