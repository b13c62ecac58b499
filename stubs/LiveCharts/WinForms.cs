// Stand-in for LiveCharts 0.9's WinForms charts (which host WPF, missing under Mono): plain
// WinForms controls drawing the line of a chart's values and a gauge's sections and value.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LiveCharts.Wpf;

namespace LiveCharts.WinForms
{
    /// <summary>
    /// Unlike the LiveCharts chart, which hosts WPF, this stub ignores Hoverable, DataTooltip,
    /// LegendLocation, DisableAnimations and PointGeometrySize. It uses only the first X and Y
    /// axis, draws each series as a plain SteelBlue line, and skips series with fewer than two
    /// values.
    /// </summary>
    public class CartesianChart : Control
    {
        private SeriesCollection _series = new SeriesCollection();

        public CartesianChart()
        {
            DoubleBuffered = true;
        }

        public SeriesCollection Series
        {
            get => _series;
            set
            {
                _series = value;
                foreach (var values in value.Select(s => s.Values).OfType<INotifyCollectionChanged>())
                    values.CollectionChanged += (sender, e) => Invalidate();
                Invalidate();
            }
        }

        public bool Hoverable { get; set; }
        public object DataTooltip { get; set; }
        public LegendLocation LegendLocation { get; set; }
        public AxesCollection AxisX { get; set; } = new AxesCollection();
        public AxesCollection AxisY { get; set; } = new AxesCollection();
        public bool DisableAnimations { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var axes in new[] { AxisX, AxisY })
            {
                if (axes.Count == 0) axes.Add(new Axis());
                axes.Chart = this;
            }
            foreach (var series in _series.Where(s => s.Values != null))
            {
                var points = series.Values.Cast<object>().Select(Charting.Map).ToList();
                if (points.Count < 2) continue;
                double minX = Limit(AxisX[0].MinValue, points.Min(p => p.Key)), maxX = Limit(AxisX[0].MaxValue, points.Max(p => p.Key));
                double minY = Limit(AxisY[0].MinValue, points.Min(p => p.Value)), maxY = Limit(AxisY[0].MaxValue, points.Max(p => p.Value));
                var line = points.Select(p => new PointF(
                    (float)((p.Key - minX) / Math.Max(maxX - minX, 1e-9) * (Width - 1)),
                    (float)((maxY - p.Value) / Math.Max(maxY - minY, 1e-9) * (Height - 1)))).ToArray();
                using (var pen = new Pen(Color.SteelBlue, (float)Math.Max(1, (series as LineSeries)?.StrokeThickness ?? 1)))
                    e.Graphics.DrawLines(pen, line);
            }
        }

        private static double Limit(double axisLimit, double dataLimit) => double.IsNaN(axisLimit) ? dataLimit : axisLimit;
    }

    /// <summary>
    /// The WPF gauge's look, as the WinForms gauge exposes it in Base.
    /// </summary>
    public class GaugeBase
    {
        public System.Windows.Media.Brush Foreground { get; set; }
        public System.Windows.Media.Brush Background { get; set; }
        public System.Windows.FontWeight FontWeight { get; set; }
        public double FontSize { get; set; } = 11;
    }

    /// <summary>
    /// Unlike the LiveCharts gauge, this stub draws no ticks or tick labels. It ignores
    /// TicksForeground, DisableAnimations and the Base brushes, and shows the value only as a
    /// needle and a rounded number.
    /// </summary>
    public class AngularGauge : Control
    {
        private double _value;

        public AngularGauge()
        {
            DoubleBuffered = true;
        }

        public double Value
        {
            get => _value;
            set
            {
                _value = value;
                Invalidate();
            }
        }

        public double FromValue { get; set; }
        public double ToValue { get; set; } = 100;
        public System.Windows.Media.Brush TicksForeground { get; set; }
        public GaugeBase Base { get; } = new GaugeBase();
        public double SectionsInnerRadius { get; set; }
        public double Wedge { get; set; } = 300;
        public bool DisableAnimations { get; set; }
        public List<AngularSection> Sections { get; } = new List<AngularSection>();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var size = Math.Min(Width, Height) - 2;
            if (size <= 0 || ToValue <= FromValue) return;
            var bounds = new RectangleF((Width - size) / 2f, (Height - size) / 2f, size, size);
            // The wedge opens downwards, symmetric about the bottom, clockwise from FromValue.
            float Angle(double v) => (float)(90 + (360 - Wedge) / 2 + (Math.Min(Math.Max(v, FromValue), ToValue) - FromValue) / (ToValue - FromValue) * Wedge);
            foreach (var section in Sections)
            {
                var c = (section.Fill as System.Windows.Media.SolidColorBrush)?.Color ?? new System.Windows.Media.Color { A = 255 };
                using (var brush = new SolidBrush(Color.FromArgb(c.A, c.R, c.G, c.B)))
                    e.Graphics.FillPie(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height, Angle(section.FromValue), Angle(section.ToValue) - Angle(section.FromValue));
            }
            var inner = (float)(size * SectionsInnerRadius);
            using (var back = new SolidBrush(BackColor))
                e.Graphics.FillEllipse(back, (Width - inner) / 2f, (Height - inner) / 2f, inner, inner);
            var center = new PointF(Width / 2f, Height / 2f);
            var rad = Angle(Value) * Math.PI / 180;
            e.Graphics.DrawLine(Pens.Black, center, new PointF(center.X + (float)(Math.Cos(rad) * size / 2), center.Y + (float)(Math.Sin(rad) * size / 2)));
            using (var font = new Font(Font.FontFamily, (float)Base.FontSize, Base.FontWeight.Weight >= 700 ? FontStyle.Bold : FontStyle.Regular))
                TextRenderer.DrawText(e.Graphics, Value.ToString("0"), font, Rectangle.Round(bounds), ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom);
        }
    }
}
