// A stand-in for the .NET Framework chart library (System.Windows.Forms.DataVisualization.Charting),
// written for the program: the element base, the collections, the hit test and paint event types
// and the enums, with only the members the program uses.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }

    [Flags]
    public enum AntiAliasingStyles { None = 0, Text = 1, Graphics = 2, All = 3 }

    // Only the two line types are drawn.
    public enum SeriesChartType { Line = 3, StepLine = 5 }

    public enum ChartElementType { Nothing, PlottingArea }

    /// <summary>
    /// The base of everything the chart holds. A change of a property repaints the chart the
    /// element belongs to (its Chart if it sits in a chart's collection, else its Parent's).
    /// </summary>
    public abstract class ChartElement
    {
        internal Chart Chart;
        internal ChartElement Parent;

        internal Chart GetChart()
        {
            if (Chart != null)
            {
                return Chart;
            }
            return Parent != null ? Parent.GetChart() : null;
        }

        internal void Invalidate()
        {
            Chart chart = GetChart();
            if (chart != null)
            {
                chart.Invalidate();
            }
        }

        internal void Set<T>(ref T field, T value)
        {
            field = value;
            Invalidate();
        }
    }

    /// <summary>
    /// Chart.ChartAreas, Legends and Series: a list that ties its items to the chart.
    /// </summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartElement
    {
        private readonly Chart chart;

        internal ChartNamedElementCollection(Chart chart)
        {
            this.chart = chart;
        }

        protected override void InsertItem(int index, T item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            chart.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            chart.Invalidate();
        }
    }

    public class Legend : ChartElement
    {
        // Kept only; the stand-in draws no legend.
        public string Name { get; set; } = "";
    }

    /// <summary>
    /// What Chart.HitTest found: the plotting area of a chart area, or Nothing.
    /// </summary>
    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; } = ChartElementType.Nothing;
        public ChartArea ChartArea { get; internal set; }
    }

    public class ChartGraphics
    {
        internal ChartGraphics(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; }
    }

    public class ChartPaintEventArgs : EventArgs
    {
        internal ChartPaintEventArgs(ChartGraphics chartGraphics)
        {
            ChartGraphics = chartGraphics;
        }

        public ChartGraphics ChartGraphics { get; }
    }
}
