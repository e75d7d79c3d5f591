// A stand-in for the .NET Framework chart library (System.Windows.Forms.DataVisualization.Charting),
// written for the program: a series and its points, with only the members the program uses.
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Series : ChartElement
    {
        private string chartArea = "";
        private SeriesChartType chartType = SeriesChartType.Line;
        private Color color = Color.Black;

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public string Name { get; set; } = "";

        /// <summary>The name of the chart area the series is drawn in; empty means the first one.</summary>
        public string ChartArea { get { return chartArea; } set { Set(ref chartArea, value); } }

        // Kept only: no legend, no point labels are drawn.
        public string Legend { get; set; } = "";
        public bool IsVisibleInLegend { get; set; } = true;
        public bool IsValueShownAsLabel { get; set; }
        public Color LabelBackColor { get; set; }

        public SeriesChartType ChartType { get { return chartType; } set { Set(ref chartType, value); } }
        public Color Color { get { return color; } set { Set(ref color, value); } }

        public DataPointCollection Points { get; }
    }

    /// <summary>
    /// The points of a series as X and Y values, in the order they were added.
    /// </summary>
    public class DataPointCollection
    {
        private readonly Series series;
        internal readonly List<double> XValues = new List<double>();
        internal readonly List<double> YValues = new List<double>();

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        public int Count
        {
            get { return XValues.Count; }
        }

        /// <summary>Adds a point with X 0 and the first of the given Y values.</summary>
        public void Add(params double[] y)
        {
            AddXY(0, y[0]);
        }

        public int AddXY(double xValue, double yValue)
        {
            XValues.Add(xValue);
            YValues.Add(yValue);
            series.Invalidate();
            return XValues.Count - 1;
        }

        public void Clear()
        {
            XValues.Clear();
            YValues.Clear();
            series.Invalidate();
        }
    }
}
