// Stand-in for AxTeeChart.AxTChart, the Windows Forms wrapper of the chart ActiveX control,
// which cannot be had here. It keeps only the members frmMain calls: it stores what it is told
// (series, points, axis ranges, titles, pens, fonts) so the program's own reads return it, and
// paints each active series as a line, stairs or point markers scaled to its axes. It draws
// nothing else: no legend, grid, labels, titles, 3D, zoom or scroll.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TeeChart;

namespace AxTeeChart
{
    public delegate void ITChartEvents_OnGetSeriesMarkEventHandler(object sender, ITChartEvents_OnGetSeriesMarkEvent e);

    /// <summary>Asks the program for the mark text of one point; markText starts as the Y value.</summary>
    public class ITChartEvents_OnGetSeriesMarkEvent : EventArgs
    {
        /// <summary>
        /// The event carries only the point index, while TeeChart's OnGetSeriesMark also passes the
        /// series index, so a handler here cannot tell which series a mark belongs to.
        /// </summary>
        public int valueIndex;
        public string markText;

        public ITChartEvents_OnGetSeriesMarkEvent(int valueIndex, string markText)
        {
            this.valueIndex = valueIndex;
            this.markText = markText;
        }
    }

    public class AxTChart : Control
    {
        private readonly List<ChartSeries> series = new List<ChartSeries>();

        public AxTChart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            Axis = new ChartAxes(this);
            Frame = new ChartPen(this);
            Panel = new ChartPanel(this);
        }

        public event ITChartEvents_OnGetSeriesMarkEventHandler OnGetSeriesMark;

        public ChartAspect Aspect { get; } = new ChartAspect();
        public ChartWalls Walls { get; } = new ChartWalls();
        public ChartAxes Axis { get; }
        public ChartPen Frame { get; }
        public ChartTitle Header { get; } = new ChartTitle();
        public ChartTitle SubHeader { get; } = new ChartTitle();
        public ChartTitle Footer { get; } = new ChartTitle();
        public ChartTitle SubFooter { get; } = new ChartTitle();
        public ChartLegend Legend { get; } = new ChartLegend();
        public ChartScroll Scroll { get; } = new ChartScroll();
        public ChartZoom Zoom { get; } = new ChartZoom();
        public ChartPanel Panel { get; }
        public bool ClipPoints { get; set; } = true;

        public int SeriesCount => series.Count;

        /// <summary>Adds a series and returns its index.</summary>
        public int AddSeries(ESeriesClass kind)
        {
            // The kind argument is ignored, so every series is drawn as a line, stairs or point
            // markers. TeeChart instead creates a series of the requested class.
            series.Add(new ChartSeries(this));
            Invalidate();
            return series.Count - 1;
        }

        public ChartSeries Series(int index) => series[index];

        public void RemoveAllSeries()
        {
            series.Clear();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Plot area: the client area less a small border and the panel margins (percent of
            // the width, as the constellation layout centres its square plot with them).
            int w = ClientSize.Width, h = ClientSize.Height;
            float left = 8 + w * Math.Max(0, Math.Min(45, Panel.MarginLeft)) / 100f;
            float right = w - 8 - w * Math.Max(0, Math.Min(45, Panel.MarginRight)) / 100f;
            RectangleF plot = new RectangleF(left, 8, right - left, h - 16);
            if (plot.Width < 2 || plot.Height < 2)
                return;

            double xLo, xHi, yLo, yHi;
            Range(Axis.Bottom, true, out xLo, out xHi);
            // Every series is scaled against the bottom and left axes. The HorizontalAxis and
            // VerticalAxis settings are stored but never read, unlike TeeChart, which plots a
            // series against the axes it names.
            Range(Axis.Left, false, out yLo, out yHi);

            Graphics g = e.Graphics;
            if (ClipPoints)
                g.SetClip(plot);
            foreach (ChartSeries s in series.ToArray())
            {
                if (!s.Active)
                    continue;
                Color colour = FromOle(s.Color);
                List<PointF> run = new List<PointF>();
                using (Pen pen = new Pen(colour, Math.Max(1, s.asLine.LinePen.Width)))
                using (Brush brush = new SolidBrush(colour))
                {
                    for (int i = 0; i <= s.Count; i++)
                    {
                        bool drawn = i < s.Count && s.IsDrawn(i);
                        if (drawn)
                        {
                            PointF p = new PointF(
                                Scale(s.XValues.get_Value(i), xLo, xHi, Axis.Bottom.Inverted, plot.Left, plot.Right),
                                Scale(s.YValues.get_Value(i), yLo, yHi, !Axis.Left.Inverted, plot.Top, plot.Bottom));
                            if (s.asLine.Stairs && run.Count > 0)
                                run.Add(new PointF(p.X, run[run.Count - 1].Y));
                            run.Add(p);
                            if (s.asLine.Pointer.Visible)
                                g.FillRectangle(brush, p.X - 2, p.Y - 2, 5, 5);
                            if (s.Marks.Visible)
                                DrawMark(g, i, s.YValues.get_Value(i), p);
                        }
                        else
                        {
                            // A null point (or the end of the data) ends the current line.
                            if (s.asLine.LinePen.Visible && run.Count > 1)
                                g.DrawLines(pen, run.ToArray());
                            run.Clear();
                        }
                    }
                }
            }
        }

        private void DrawMark(Graphics g, int index, double y, PointF p)
        {
            ITChartEvents_OnGetSeriesMarkEvent args = new ITChartEvents_OnGetSeriesMarkEvent(index, y.ToString());
            OnGetSeriesMark?.Invoke(this, args);
            if (string.IsNullOrEmpty(args.markText))
                return;
            // Marks are not clipped to the plot area, so a mark by the top edge stays readable.
            GraphicsState state = g.Save();
            g.ResetClip();
            using (Brush text = new SolidBrush(ForeColor))
                g.DrawString(args.markText, Font, text, p.X + 4, Math.Max(0, p.Y - Font.Height - 2));
            g.Restore(state);
        }

        /// <summary>The axis range, or the data range of the active series where Automatic.</summary>
        private void Range(ChartAxis axis, bool horizontal, out double lo, out double hi)
        {
            double dataLo = double.MaxValue, dataHi = double.MinValue;
            foreach (ChartSeries s in series)
                for (int i = 0; s.Active && i < s.Count; i++)
                    if (s.IsDrawn(i))
                    {
                        double v = horizontal ? s.XValues.get_Value(i) : s.YValues.get_Value(i);
                        dataLo = Math.Min(dataLo, v);
                        dataHi = Math.Max(dataHi, v);
                    }
            if (dataLo > dataHi)
            {
                dataLo = 0;
                dataHi = 1;
            }
            lo = axis.Automatic || axis.AutomaticMinimum ? dataLo : axis.Minimum;
            hi = axis.Automatic || axis.AutomaticMaximum ? dataHi : axis.Maximum;
            if (lo == hi)
            {
                lo -= 1;
                hi += 1;
            }
        }

        /// <summary>Maps v from lo..hi onto a..b (reversed when flip), kept within GDI+ limits.</summary>
        private static float Scale(double v, double lo, double hi, bool flip, float a, float b)
        {
            double t = (v - lo) / (hi - lo);
            if (flip)
                t = 1 - t;
            double px = a + t * (b - a);
            if (double.IsNaN(px))
                px = a;
            return (float)Math.Max(-1e6, Math.Min(1e6, px));
        }

        /// <summary>An OLE colour is 0xBBGGRR.</summary>
        private static Color FromOle(uint c) => Color.FromArgb((int)(c & 0xFF), (int)((c >> 8) & 0xFF), (int)((c >> 16) & 0xFF));
    }

    /// <summary>A part of the chart whose settings change the picture, so setting one repaints.</summary>
    public abstract class ChartPart
    {
        private readonly Control owner;

        protected ChartPart(Control owner)
        {
            this.owner = owner;
        }

        protected void Changed() => owner.Invalidate();

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            Changed();
        }
    }

    public class ChartSeries : ChartPart
    {
        private readonly List<double> xs = new List<double>();
        private readonly List<double> ys = new List<double>();
        private readonly List<bool> nulls = new List<bool>();
        private uint color;
        private bool active = true;

        internal ChartSeries(Control owner) : base(owner)
        {
            asLine = new LineSeries(owner);
            Marks = new Shown(owner);
            XValues = new ValueList(xs);
            YValues = new ValueList(ys);
        }

        public LineSeries asLine { get; }
        public Shown Marks { get; }
        public ValueList XValues { get; }
        public ValueList YValues { get; }
        public uint Color { get => color; set => Set(ref color, value); }
        public bool Active { get => active; set => Set(ref active, value); }
        public string Name { get; set; }
        public string Title { get; set; }
        public EHorizontalAxis HorizontalAxis { get; set; }
        public EVerticalAxis VerticalAxis { get; set; }
        public int Count => xs.Count;

        public void Clear()
        {
            xs.Clear();
            ys.Clear();
            nulls.Clear();
            Changed();
        }

        // Points are kept in ascending X (a new point goes after any with the same X), so that
        // Delete(i) followed by AddXY at the same X puts a point back in its place.
        public void AddXY(double x, double y, string label, uint color) => Insert(x, y, false);

        /// <summary>A null point carries a position only; it is not drawn and breaks the line.</summary>
        public void AddNullXY(double x, double y, string label) => Insert(x, y, true);

        /// <summary>An index past the points is ignored.</summary>
        public void Delete(int index)
        {
            if (index < 0 || index >= xs.Count)
                return;
            xs.RemoveAt(index);
            ys.RemoveAt(index);
            nulls.RemoveAt(index);
            Changed();
        }

        internal bool IsDrawn(int i) => !nulls[i] && !double.IsNaN(xs[i]) && !double.IsInfinity(xs[i]) && !double.IsNaN(ys[i]) && !double.IsInfinity(ys[i]);

        /// <summary>
        /// The label and per-point colour given to AddXY, and the label given to AddNullXY, never
        /// reach the stored points. TeeChart keeps them for axis labels and point colours.
        /// </summary>
        private void Insert(double x, double y, bool isNull)
        {
            int k = xs.Count;
            while (k > 0 && xs[k - 1] > x)
                k--;
            xs.Insert(k, x);
            ys.Insert(k, y);
            nulls.Insert(k, isNull);
            Changed();
        }
    }

    public class ValueList
    {
        private readonly List<double> values;

        internal ValueList(List<double> values)
        {
            this.values = values;
        }

        public double get_Value(int index) => values[index];
    }

    public class LineSeries : ChartPart
    {
        private bool stairs;

        internal LineSeries(Control owner) : base(owner)
        {
            LinePen = new ChartPen(owner);
            Pointer = new Shown(owner);
        }

        public ChartPen LinePen { get; }
        public Shown Pointer { get; }
        public bool ClickableLine { get; set; }
        public bool Stairs { get => stairs; set => Set(ref stairs, value); }
    }

    /// <summary>A part of a series that is only shown or hidden: its pointer and its marks.</summary>
    public class Shown : ChartPart
    {
        private bool visible;

        internal Shown(Control owner) : base(owner) { }

        public bool Visible { get => visible; set => Set(ref visible, value); }
    }

    public class ChartPen : ChartPart
    {
        private bool visible = true;
        private int width = 1;

        internal ChartPen(Control owner) : base(owner) { }

        public bool Visible { get => visible; set => Set(ref visible, value); }
        public int Width { get => width; set => Set(ref width, value); }
        public EChartPenStyle Style { get; set; }
        public uint Color { get; set; }
        public EPenEndStyle EndStyle { get; set; }
    }

    public class ChartAxes
    {
        internal ChartAxes(Control owner)
        {
            Left = new ChartAxis(owner);
            Right = new ChartAxis(owner);
            Bottom = new ChartAxis(owner);
        }

        public bool Visible { get; set; } = true;
        public bool DrawAxesBeforeSeries { get; set; }
        public ChartAxis Left { get; }
        public ChartAxis Right { get; }
        public ChartAxis Bottom { get; }
    }

    public class ChartAxis : ChartPart
    {
        private bool automatic = true, automaticMaximum = true, automaticMinimum = true, inverted;
        private double minimum, maximum;

        internal ChartAxis(Control owner) : base(owner)
        {
            GridPen = new ChartPen(owner);
            MinorGrid = new ChartPen(owner);
            Ticks = new ChartPen(owner);
            MinorTicks = new ChartPen(owner);
            AxisPen = new ChartPen(owner);
        }

        public ChartPen GridPen { get; }
        public ChartPen MinorGrid { get; }
        public ChartPen Ticks { get; }
        public ChartPen MinorTicks { get; }
        public ChartPen AxisPen { get; }
        public int MinorTickCount { get; set; }
        public int TickLength { get; set; }
        public int MinorTickLength { get; set; }
        public bool Visible { get; set; } = true;
        public bool Automatic { get => automatic; set => Set(ref automatic, value); }
        public bool AutomaticMaximum { get => automaticMaximum; set => Set(ref automaticMaximum, value); }
        public bool AutomaticMinimum { get => automaticMinimum; set => Set(ref automaticMinimum, value); }
        /// <summary>
        /// These return only what SetMinMax stored, which is zero before any call, even while the
        /// axis is automatic. TeeChart reports the range it computed for the axis.
        /// </summary>
        public double Minimum => minimum;
        public double Maximum => maximum;
        public double Increment { get; set; }
        public bool Inverted { get => inverted; set => Set(ref inverted, value); }
        public AxisLabels Labels { get; } = new AxisLabels();
        public AxisTitle Title { get; } = new AxisTitle();
        public int TitleSize { get; set; }
        public bool TickOnLabelsOnly { get; set; }
        public bool Otherside { get; set; }

        /// <summary>Fixes the range, so the axis is no longer automatic.</summary>
        public void SetMinMax(double min, double max)
        {
            minimum = min;
            maximum = max;
            automaticMinimum = automaticMaximum = false;
            Set(ref automatic, false);
        }
    }

    public class AxisLabels
    {
        public bool OnAxis { get; set; }
        public bool Visible { get; set; } = true;
        public EAxisLabelAlign Align { get; set; }
        public int Size { get; set; }
        public EAxisLabelStyle Style { get; set; }
        public int Angle { get; set; }
        public ChartFont Font { get; } = new ChartFont();
    }

    public class AxisTitle
    {
        public bool Visible { get; set; } = true;
        public string Caption { get; set; } = "";
        public int Angle { get; set; }
        public ChartFont Font { get; } = new ChartFont();
    }

    /// <summary>Header, SubHeader, Footer and SubFooter.</summary>
    public class ChartTitle
    {
        public List<string> Text { get; } = new List<string>();
        public bool AdjustFrame { get; set; }
        public bool CustomPosition { get; set; }
        public ETitleAlignment Alignment { get; set; }
        public bool Visible { get; set; } = true;
        public ChartFont Font { get; } = new ChartFont();
    }

    public class ChartFont
    {
        public string Name { get; set; } = "Arial";
        public int Size { get; set; } = 8;
        public bool Bold { get; set; }
    }

    public class ChartLegend
    {
        public bool Visible { get; set; } = true;
        public ChartFont Font { get; } = new ChartFont();
    }

    public class ChartAspect
    {
        /// <summary>
        /// This starts false here, while TeeChart starts with a 3D view. Either way the stub paints
        /// flat.
        /// </summary>
        public bool View3D { get; set; }
        public int Chart3DPercent { get; set; }
    }

    public class ChartWalls
    {
        public bool Visible { get; set; } = true;
        public WallBack Back { get; } = new WallBack();
    }

    public class WallBack
    {
        public bool Transparent { get; set; }
        public WallGradient Gradient { get; } = new WallGradient();
    }

    public class WallGradient
    {
        public bool Visible { get; set; }
    }

    public class ChartScroll
    {
        public EChartScroll Enable { get; set; }
        public EMouseButton MouseButton { get; set; }
    }

    public class ChartZoom
    {
        public bool Enable { get; set; }
    }

    /// <summary>Margins of the plot area, in percent of the chart's width.</summary>
    public class ChartPanel : ChartPart
    {
        private int marginLeft, marginRight;

        internal ChartPanel(Control owner) : base(owner) { }

        public int MarginLeft { get => marginLeft; set => Set(ref marginLeft, value); }
        public int MarginRight { get => marginRight; set => Set(ref marginRight, value); }
    }
}
