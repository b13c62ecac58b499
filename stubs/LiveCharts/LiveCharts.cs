// Stand-in for LiveCharts 0.9 and the few WPF types CelloControl names: only the types and
// members CelloControl uses. The charts themselves are in WinForms.cs.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LiveCharts.Configurations;

namespace System.Windows
{
    public struct FontWeight
    {
        public int Weight { get; set; }
    }

    public static class FontWeights
    {
        public static FontWeight Bold => new FontWeight { Weight = 700 };
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromRgb(byte r, byte g, byte b) => new Color { A = 255, R = r, G = g, B = b };
    }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public static class Brushes
    {
        public static SolidColorBrush White => new SolidColorBrush(Color.FromRgb(255, 255, 255));
        public static SolidColorBrush Transparent => new SolidColorBrush(new Color());
    }
}

namespace LiveCharts
{
    public enum LegendLocation
    {
        None,
        Top,
        Right,
        Bottom,
        Left
    }

    /// <summary>
    /// Values of a series; a chart redraws when they change.
    /// </summary>
    public class ChartValues<T> : ObservableCollection<T>
    {
    }

    public class SeriesCollection : List<Wpf.Series>
    {
    }

    /// <summary>
    /// Holds the mappers that turn a value of a type into its X and Y.
    /// </summary>
    public static class Charting
    {
        private static readonly Dictionary<Type, Func<object, KeyValuePair<double, double>>> Mappers =
            new Dictionary<Type, Func<object, KeyValuePair<double, double>>>();

        public static void For<T>(CartesianMapper<T> mapper)
        {
            lock (Mappers)
                Mappers[typeof(T)] = value => new KeyValuePair<double, double>(mapper.XOf((T)value), mapper.YOf((T)value));
        }

        /// <summary>
        /// X and Y of a value: its type's mapper, or the index and the value itself for a number.
        /// </summary>
        public static KeyValuePair<double, double> Map(object value, int index)
        {
            lock (Mappers)
                return Mappers.TryGetValue(value.GetType(), out var map)
                    ? map(value)
                    : new KeyValuePair<double, double>(index, Convert.ToDouble(value));
        }
    }
}

namespace LiveCharts.Configurations
{
    public class CartesianMapper<T>
    {
        internal Func<T, double> XOf = value => 0;
        internal Func<T, double> YOf = value => 0;

        public CartesianMapper<T> X(Func<T, double> x)
        {
            XOf = x;
            return this;
        }

        public CartesianMapper<T> Y(Func<T, double> y)
        {
            YOf = y;
            return this;
        }
    }

    public static class Mappers
    {
        public static CartesianMapper<T> Xy<T>() => new CartesianMapper<T>();
    }
}

namespace LiveCharts.Wpf
{
    public class Series
    {
        public System.Collections.IEnumerable Values { get; set; }
    }

    public class LineSeries : Series
    {
        public double PointGeometrySize { get; set; }
        public double StrokeThickness { get; set; } = 1;
    }

    public class AngularSection
    {
        public double FromValue { get; set; }
        public double ToValue { get; set; }
        public System.Windows.Media.Brush Fill { get; set; }
    }

    public class Separator
    {
        public double Step { get; set; }
    }

    /// <summary>
    /// An axis; NaN limits follow the values.
    /// </summary>
    public class Axis
    {
        public bool DisableAnimations { get; set; }
        public Func<double, string> LabelFormatter { get; set; }
        public bool ShowLabels { get; set; } = true;
        public Separator Separator { get; set; }
        public double MinValue { get; set; } = double.NaN;
        public double MaxValue { get; set; } = double.NaN;
    }

    /// <summary>
    /// Axes of a chart; Chart is set (and a default axis added) when the chart first draws them.
    /// </summary>
    public class AxesCollection : List<Axis>
    {
        public object Chart { get; internal set; }
    }
}
