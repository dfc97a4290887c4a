// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart (Mono's throws NotImplementedException):
// line series of x/y points drawn against auto-scaled axes, with a small legend of series names.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        /// <summary>
        /// Line is the only chart type here, while the real enumeration offers many, such as
        /// Column, Point and Area.
        /// </summary>
        Line
    }

    public class DataPoint
    {
        public DataPoint(double x, double y)
        {
            XValue = x;
            YValues = new double[] { y };
        }

        public double XValue { get; set; }

        public double[] YValues { get; set; }
    }

    /// <summary>
    /// Only Count, a read-only indexer and Clear exist here. The real collection derives from
    /// Collection&lt;T&gt;, so it can also add, insert and remove items directly.
    /// </summary>
    public class ChartElementCollection<T>
    {
        internal readonly List<T> Items = new List<T>();
        internal readonly Chart Owner;

        internal ChartElementCollection(Chart owner)
        {
            Owner = owner;
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public T this[int index]
        {
            get { return Items[index]; }
        }

        public void Clear()
        {
            Items.Clear();
            Owner.Invalidate();
        }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        internal DataPointCollection(Chart owner) : base(owner)
        {
        }

        /// <summary>
        /// Returns nothing, unlike the real AddXY, which returns the index of the added point.
        /// </summary>
        public void AddXY(double x, double y)
        {
            Items.Add(new DataPoint(x, y));
            Owner.Invalidate();
        }
    }

    public class Series
    {
        internal Series(Chart chart, string name)
        {
            Name = name;
            Points = new DataPointCollection(chart);
        }

        public string Name { get; set; }

        /// <summary>
        /// OnPaint never reads this, so every series is drawn as a line. A real Series defaults to
        /// Column and is drawn as its type says.
        /// </summary>
        public SeriesChartType ChartType { get; set; }

        public DataPointCollection Points { get; private set; }
    }

    public class SeriesCollection : ChartElementCollection<Series>
    {
        internal SeriesCollection(Chart owner) : base(owner)
        {
        }

        public Series Add(string name)
        {
            Series added = new Series(Owner, name);
            Items.Add(added);
            Owner.Invalidate();
            return added;
        }
    }

    public class Chart : Control
    {
        private static readonly Color[] Palette =
        {
            Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.DarkOrchid, Color.Goldenrod, Color.Teal, Color.Brown
        };

        public Chart()
        {
            Series = new SeriesCollection(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public SeriesCollection Series { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            double minX = double.MaxValue, maxX = double.MinValue, minY = double.MaxValue, maxY = double.MinValue;
            for (int s = 0; s < Series.Count; s++)
            {
                DataPointCollection points = Series[s].Points;
                for (int i = 0; i < points.Count; i++)
                {
                    double x = points[i].XValue, y = points[i].YValues[0];
                    if (!double.IsNaN(x) && !double.IsInfinity(x) && !double.IsNaN(y) && !double.IsInfinity(y))
                    {
                        minX = Math.Min(minX, x);
                        maxX = Math.Max(maxX, x);
                        minY = Math.Min(minY, y);
                        maxY = Math.Max(maxY, y);
                    }
                }
            }
            Rectangle plot = new Rectangle(60, 10, Width - 70, Height - 40);
            if (minX > maxX || plot.Width < 10 || plot.Height < 10)
            {
                return;
            }
            Widen(ref minX, ref maxX);
            Widen(ref minY, ref maxY);
            g.DrawRectangle(Pens.Gray, plot);
            const int ticks = 5;
            for (int t = 0; t <= ticks; t++)
            {
                float px = plot.Left + plot.Width * t / (float)ticks;
                float py = plot.Bottom - plot.Height * t / (float)ticks;
                g.DrawLine(Pens.Gainsboro, px, plot.Top, px, plot.Bottom);
                g.DrawLine(Pens.Gainsboro, plot.Left, py, plot.Right, py);
                string xLabel = (minX + (maxX - minX) * t / ticks).ToString("G4", CultureInfo.CurrentCulture);
                string yLabel = (minY + (maxY - minY) * t / ticks).ToString("G4", CultureInfo.CurrentCulture);
                SizeF xSize = g.MeasureString(xLabel, Font);
                SizeF ySize = g.MeasureString(yLabel, Font);
                g.DrawString(xLabel, Font, Brushes.Black, px - xSize.Width / 2, plot.Bottom + 4);
                g.DrawString(yLabel, Font, Brushes.Black, plot.Left - ySize.Width - 4, py - ySize.Height / 2);
            }
            g.SetClip(plot);
            for (int s = 0; s < Series.Count; s++)
            {
                DataPointCollection points = Series[s].Points;
                List<PointF> line = new List<PointF>();
                for (int i = 0; i < points.Count; i++)
                {
                    double x = plot.Left + (points[i].XValue - minX) / (maxX - minX) * plot.Width;
                    double y = plot.Bottom - (points[i].YValues[0] - minY) / (maxY - minY) * plot.Height;
                    if (!double.IsNaN(x) && !double.IsInfinity(x) && !double.IsNaN(y) && !double.IsInfinity(y))
                    {
                        line.Add(new PointF((float)x, (float)y));
                    }
                }
                using (Pen pen = new Pen(Palette[s % Palette.Length], 2))
                {
                    if (line.Count > 1)
                    {
                        g.DrawLines(pen, line.ToArray());
                    }
                    else if (line.Count == 1)
                    {
                        g.DrawEllipse(pen, line[0].X - 2, line[0].Y - 2, 4, 4);
                    }
                    // A legend is always drawn here, while the real Chart shows one only for a
                    // Legend in its Legends collection.
                    float legendY = plot.Top + 4 + s * (Font.Height + 2);
                    g.DrawLine(pen, plot.Right - 110, legendY + Font.Height / 2, plot.Right - 95, legendY + Font.Height / 2);
                    g.DrawString(Series[s].Name, Font, Brushes.Black, plot.Right - 92, legendY);
                }
            }
            g.ResetClip();
        }

        private static void Widen(ref double min, ref double max)
        {
            if (max - min < 1e-12 * Math.Max(1, Math.Abs(max)))
            {
                double pad = Math.Abs(max) > 0 ? Math.Abs(max) * 0.1 : 1;
                min -= pad;
                max += pad;
            }
        }
    }
}
