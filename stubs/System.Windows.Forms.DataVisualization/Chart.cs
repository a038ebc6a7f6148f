// Stand-in for MS Chart (System.Windows.Forms.DataVisualization.Charting) on machines that are not
// Windows, written from the callers in this project (PlotterCourbe, its designer file, ChartCmd).
// MS Chart is a renderer: this keeps the chart areas, axes, series, points, titles, legends and
// annotations that the code sets and draws them plainly (axes within Minimum/Maximum, grid, each
// series as a line in its colour, the titles). SaveImage, HitTest, PixelPositionToValue, the
// cursors, ScaleView and Printing all work from that same drawing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum TextOrientation { Auto, Horizontal }
    public enum GradientStyle { None, HorizontalCenter }
    public enum ChartDashStyle { NotSet, Solid, Dash, DashDot }
    public enum SeriesChartType { Line }
    public enum MarkerStyle { None, Square }
    public enum AxisType { Primary }
    public enum ChartElementType { Nothing, DataPoint }
    public enum ChartImageFormat { Jpeg, Png, Bmp }

    /// <summary>
    /// Elements can be reached only by position here. MS Chart's named collections also take a name
    /// as index and offer FindByName.
    /// </summary>
    public class ChartNamedElementCollection<T> : List<T>
    {
    }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            ChartAreas = new ChartNamedElementCollection<ChartArea>();
            Legends = new ChartNamedElementCollection<Legend>();
            Series = new ChartNamedElementCollection<Series>();
            Titles = new ChartNamedElementCollection<Title>();
            Annotations = new ChartNamedElementCollection<Annotation>();
            Printing = new PrintingManager(this);
            DoubleBuffered = true;
            BackColor = Color.White;
        }
        public ChartNamedElementCollection<ChartArea> ChartAreas { get; private set; }
        public ChartNamedElementCollection<Legend> Legends { get; private set; }
        public ChartNamedElementCollection<Series> Series { get; private set; }
        public ChartNamedElementCollection<Title> Titles { get; private set; }
        public ChartNamedElementCollection<Annotation> Annotations { get; private set; }
        public PrintingManager Printing { get; private set; }
        /// <summary>
        /// Stored but never read: no data binding happens, unlike MS Chart, which binds the source
        /// into series on DataBind.
        /// </summary>
        public object DataSource { get; set; }
        public event EventHandler<ToolTipEventArgs> GetToolTipText;

        public void BeginInit() { }
        public void EndInit() { }

        Rectangle _dessin;
        ToolTip _bulle;

        // zone du tracé dans un rectangle de dessin
        Rectangle Trace(Rectangle r)
        {
            int haut = 20 + 18 * Titles.Count;
            return new Rectangle(r.X + 60, r.Y + haut, Math.Max(1, r.Width - 80), Math.Max(1, r.Height - haut - 45));
        }

        internal void Dessine(Graphics g, Rectangle r)
        {
            _dessin = r;
            g.FillRectangle(new SolidBrush(BackColor), r);
            int y = r.Y + 2;
            foreach (Title t in Titles)
            {
                g.DrawString(t.Text, Font, Brushes.Black, r.X + r.Width / 2 - g.MeasureString(t.Text, Font).Width / 2, y);
                y += 18;
            }
            if (ChartAreas.Count == 0)
                return;
            // Only the first chart area is drawn, and every series is plotted in it as a line
            // against the primary axes. MS Chart draws every area and honours each series'
            // ChartArea, ChartType and YAxisType.
            ChartArea a = ChartAreas[0];
            Rectangle p = Trace(r);
            a.Calcule(Series, p);
            // BackSecondaryColor and BackGradientStyle are ignored here, whereas MS Chart paints
            // the gradient they describe.
            g.FillRectangle(new SolidBrush(a.BackColor.IsEmpty ? Color.White : a.BackColor), p);
            Graduations(g, a.AxisX, p, true);
            Graduations(g, a.AxisY, p, false);
            g.DrawRectangle(Pens.Black, p);
            Region clip = g.Clip;
            g.SetClip(p);
            foreach (Annotation an in Annotations)
                an.Dessine(g, p);
            foreach (Series s in Series)
            {
                List<PointF> l = new List<PointF>();
                foreach (DataPoint d in s.Points)
                    l.Add(new PointF((float)a.AxisX.ValueToPixelPosition(d.XValue), (float)a.AxisY.ValueToPixelPosition(d.YValues[0])));
                using (Pen pen = new Pen(s.Color.IsEmpty ? Color.Blue : s.Color, 2))
                {
                    if (l.Count > 1)
                        g.DrawLines(pen, l.ToArray());
                    if (s.MarkerStyle == MarkerStyle.Square)
                        foreach (PointF pt in l)
                            g.FillRectangle(pen.Brush, pt.X - 2, pt.Y - 2, 5, 5);
                }
            }
            a.CursorX.Dessine(g, p, a.AxisX, true);
            a.CursorY.Dessine(g, p, a.AxisY, false);
            g.Clip = clip;
            int ly = p.Y;
            foreach (Series s in Series)
            {
                if (!s.IsVisibleInLegend || Legends.Count == 0)
                    continue;
                g.FillRectangle(new SolidBrush(s.Color), p.Right - 90, ly + 6, 12, 4);
                g.DrawString(s.Name, Font, Brushes.Black, p.Right - 75, ly);
                ly += 16;
            }
        }

        void Graduations(Graphics g, Axis ax, Rectangle p, bool x)
        {
            // Without an Interval, the range is cut into five equal steps, so 0 to 1500 gets a
            // mark every 300; MS Chart chooses rounded intervals itself. If a step count reaches
            // 100 or more, no grid lines or labels are drawn.
            double pas = ax.Interval > 0 ? ax.Interval : (ax.Max - ax.Min) / 5;
            if (pas > 0 && (ax.Max - ax.Min) / pas < 100)
            {
                using (Pen grille = new Pen(ax.MajorGrid.LineColor.IsEmpty ? Color.Gray : ax.MajorGrid.LineColor))
                {
                    for (double v = ax.Min; v <= ax.Max + pas / 1000; v += pas)
                    {
                        float q = (float)ax.ValueToPixelPosition(v);
                        string t = v.ToString(string.IsNullOrEmpty(ax.LabelStyle.Format) || ax.LabelStyle.Format.Contains("{") ? "0.##" : ax.LabelStyle.Format);
                        if (x)
                        {
                            g.DrawLine(grille, q, p.Top, q, p.Bottom);
                            g.DrawString(t, Font, Brushes.Black, q - 10, p.Bottom + 2);
                        }
                        else
                        {
                            g.DrawLine(grille, p.Left, q, p.Right, q);
                            g.DrawString(t, Font, Brushes.Black, p.Left - 55, q - 7);
                        }
                    }
                }
            }
            if (x)
                g.DrawString(ax.Title, Font, Brushes.Black, p.Left + p.Width / 2 - 20, p.Bottom + 20);
            else
                g.DrawString(ax.Title, Font, Brushes.Black, p.Left - 55, p.Top - 18);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Dessine(e.Graphics, ClientRectangle);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HitTestResult h = HitTest(e.X, e.Y);
            if (GetToolTipText != null && h.ChartElementType == ChartElementType.DataPoint)
            {
                ToolTipEventArgs a = new ToolTipEventArgs(h);
                GetToolTipText(this, a);
                if (_bulle == null)
                    _bulle = new ToolTip();
                _bulle.SetToolTip(this, a.Text);
            }
        }

        /// <summary>
        /// Only data points within 5 pixels of the position are found. Anything else, axes, legend
        /// and titles included, gives Nothing, whereas MS Chart reports the element type under the
        /// point.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            HitTestResult h = new HitTestResult();
            if (ChartAreas.Count == 0)
                return h;
            if (_dessin.IsEmpty)
                ChartAreas[0].Calcule(Series, Trace(ClientRectangle));
            ChartArea a = ChartAreas[0];
            foreach (Series s in Series)
            {
                for (int i = 0; i < s.Points.Count; i++)
                {
                    double px = a.AxisX.ValueToPixelPosition(s.Points[i].XValue);
                    double py = a.AxisY.ValueToPixelPosition(s.Points[i].YValues[0]);
                    if (Math.Abs(px - x) <= 5 && Math.Abs(py - y) <= 5)
                    {
                        h.ChartElementType = ChartElementType.DataPoint;
                        h.Series = s;
                        h.PointIndex = i;
                        return h;
                    }
                }
            }
            return h;
        }

        internal Bitmap Image()
        {
            Bitmap b = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(b))
                Dessine(g, new Rectangle(0, 0, b.Width, b.Height));
            return b;
        }

        static ImageFormat Format(ChartImageFormat f)
        {
            switch (f)
            {
                case ChartImageFormat.Bmp: return ImageFormat.Bmp;
                case ChartImageFormat.Png: return ImageFormat.Png;
                default: return ImageFormat.Jpeg;
            }
        }

        public void SaveImage(Stream s, ChartImageFormat f)
        {
            using (Bitmap b = Image())
                b.Save(s, Format(f));
        }

        public void SaveImage(string fichier, ChartImageFormat f)
        {
            using (Bitmap b = Image())
                b.Save(fichier, Format(f));
        }
    }

    public class ChartArea
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            CursorX = new Cursor();
            CursorY = new Cursor();
        }
        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Cursor CursorX { get; private set; }
        public Cursor CursorY { get; private set; }
        public Color BackColor { get; set; }
        public Color BackSecondaryColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }

        List<Series> _series = new List<Series>();

        internal void Calcule(List<Series> series, Rectangle p)
        {
            _series = series;
            AxisX.Place(p.Left, p.Right, Bornes(true));
            AxisY.Place(p.Bottom, p.Top, Bornes(false));
        }

        double[] Bornes(bool x)
        {
            double min = double.MaxValue, max = double.MinValue;
            foreach (Series s in _series)
                foreach (DataPoint d in s.Points)
                {
                    double v = x ? d.XValue : d.YValues[0];
                    min = Math.Min(min, v);
                    max = Math.Max(max, v);
                }
            if (min > max) { min = 0; max = 10; }
            if (min == max) { max = min + 1; }
            return new[] { min, max };
        }

        public void RecalculateAxesScale()
        {
            AxisX.Auto(Bornes(true));
            AxisY.Auto(Bornes(false));
        }
    }

    public class Axis
    {
        double _p0, _p1;

        internal Axis()
        {
            Minimum = double.NaN;
            Maximum = double.NaN;
            Title = "";
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
            ScaleView = new AxisScaleView(this);
            _p0 = 0;
            _p1 = 100;
            Min = 0;
            Max = 100;
        }
        public string Title { get; set; }
        public StringAlignment TitleAlignment { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Interval { get; set; }
        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public AxisScaleView ScaleView { get; private set; }

        // bornes effectives : la vue zoomée, sinon Minimum/Maximum, sinon celles des points
        internal double Min, Max;

        internal void Auto(double[] b)
        {
            Min = double.IsNaN(Minimum) ? b[0] : Minimum;
            Max = double.IsNaN(Maximum) ? b[1] : Maximum;
            if (ScaleView.IsZoomed)
            {
                Min = ScaleView.ViewMinimum;
                Max = ScaleView.ViewMaximum;
            }
            if (Max <= Min)
                Max = Min + 1;
        }

        internal void Place(double p0, double p1, double[] b)
        {
            _p0 = p0;
            _p1 = p1;
            Auto(b);
        }

        public double ValueToPixelPosition(double v)
        {
            return _p0 + (v - Min) * (_p1 - _p0) / (Max - Min);
        }

        public double PixelPositionToValue(double p)
        {
            return Min + (p - _p0) * (Max - Min) / (_p1 - _p0);
        }
    }

    public class LabelStyle
    {
        public string Format { get; set; }
    }

    public class Grid
    {
        public Color LineColor { get; set; }
    }

    public class AxisScaleView
    {
        readonly Axis _axe;
        double _min = double.NaN, _max = double.NaN;

        internal AxisScaleView(Axis a)
        {
            _axe = a;
        }
        internal bool IsZoomed { get { return !double.IsNaN(_min); } }
        public double ViewMinimum { get { return IsZoomed ? _min : _axe.Min; } }
        public double ViewMaximum { get { return IsZoomed ? _max : _axe.Max; } }

        public void Zoom(double debut, double fin)
        {
            _min = Math.Min(debut, fin);
            _max = Math.Max(debut, fin);
            _axe.Min = _min;
            _axe.Max = _max;
        }

        /// <summary>
        /// Drops every zoom at once, whereas MS Chart's ZoomReset() restores only the previous view
        /// from its zoom history.
        /// </summary>
        public void ZoomReset()
        {
            _min = _max = double.NaN;
        }
    }

    public class Cursor
    {
        public Cursor()
        {
            Position = double.NaN;
        }
        /// <summary>
        /// Defaults to 0 here, which leaves positions unrounded; MS Chart's cursor interval
        /// defaults to 1.
        /// </summary>
        public double Interval { get; set; }
        public double Position { get; private set; }

        Axis _axe;
        bool _x;

        public void SetCursorPosition(double v)
        {
            Position = (Interval > 0 && !double.IsNaN(v)) ? Math.Round(v / Interval) * Interval : v;
        }

        /// <summary>
        /// The bool argument is ignored here; MS Chart uses it to decide whether the position is
        /// rounded.
        /// </summary>
        public void SetCursorPixelPosition(PointF p, bool zone)
        {
            if (_axe != null)
                SetCursorPosition(_axe.PixelPositionToValue(_x ? p.X : p.Y));
        }

        internal void Dessine(Graphics g, Rectangle p, Axis a, bool x)
        {
            _axe = a;
            _x = x;
            if (double.IsNaN(Position))
                return;
            float q = (float)a.ValueToPixelPosition(Position);
            if (x)
                g.DrawLine(Pens.Red, q, p.Top, q, p.Bottom);
            else
                g.DrawLine(Pens.Red, p.Left, q, p.Right, q);
        }
    }

    public class Legend
    {
        public string Name { get; set; }
    }

    public class Title
    {
        public string Text { get; set; }
    }

    public static class TitleCollectionExtensions
    {
        /// <summary>
        /// Sets the new title's Text, whereas MS Chart's Add(string) sets the new element's Name
        /// and leaves its text empty.
        /// </summary>
        public static Title Add(this ChartNamedElementCollection<Title> l, string texte)
        {
            Title t = new Title { Text = texte };
            l.Add(t);
            return t;
        }
    }

    public class Series
    {
        public Series() : this("")
        {
        }
        public Series(string nom)
        {
            Name = nom;
            Points = new DataPointCollection();
            IsVisibleInLegend = true;
        }
        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public Color Color { get; set; }
        public SeriesChartType ChartType { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public bool IsVisibleInLegend { get; set; }
        public AxisType YAxisType { get; set; }
        public DataPointCollection Points { get; private set; }
    }

    public class DataPoint
    {
        public DataPoint(double x, double y)
        {
            XValue = x;
            YValues = new[] { y };
        }
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        // comme MS Chart, un point ajouté par sa seule valeur Y prend son rang (1, 2, ...) pour X
        public void AddY(double y)
        {
            Add(new DataPoint(Count + 1, y));
        }
        public void AddXY(double x, double y)
        {
            Add(new DataPoint(x, y));
        }
    }

    public abstract class Annotation
    {
        public string Name { get; set; }
        public bool IsInfinitive { get; set; }
        public string ClipToChartArea { get; set; }
        public int LineWidth { get; set; }
        public Color LineColor { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }

        internal abstract void Dessine(Graphics g, Rectangle p);

        protected Pen Crayon()
        {
            Pen pen = new Pen(LineColor, Math.Max(1, LineWidth));
            if (LineDashStyle == ChartDashStyle.DashDot)
                pen.DashStyle = DashStyle.DashDot;
            else if (LineDashStyle == ChartDashStyle.Dash)
                pen.DashStyle = DashStyle.Dash;
            return pen;
        }
    }

    public class HorizontalLineAnnotation : Annotation
    {
        public double Y { get; set; }
        public Axis AxisY { get; set; }

        /// <summary>
        /// Line annotations always span the whole plot area, as if IsInfinitive were set, and
        /// ClipToChartArea is ignored. An annotation with no axis is not drawn, where MS Chart
        /// would place it in chart-relative coordinates.
        /// </summary>
        internal override void Dessine(Graphics g, Rectangle p)
        {
            if (AxisY == null)
                return;
            float q = (float)AxisY.ValueToPixelPosition(Y);
            using (Pen pen = Crayon())
                g.DrawLine(pen, p.Left, q, p.Right, q);
        }
    }

    public class VerticalLineAnnotation : Annotation
    {
        public double X { get; set; }
        public Axis AxisX { get; set; }

        internal override void Dessine(Graphics g, Rectangle p)
        {
            if (AxisX == null)
                return;
            float q = (float)AxisX.ValueToPixelPosition(X);
            using (Pen pen = Crayon())
                g.DrawLine(pen, q, p.Top, q, p.Bottom);
        }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; internal set; }
        public int PointIndex { get; internal set; }
        public Series Series { get; internal set; }
    }

    public class ToolTipEventArgs : EventArgs
    {
        public ToolTipEventArgs(HitTestResult h)
        {
            HitTestResult = h;
            Text = "";
        }
        public HitTestResult HitTestResult { get; private set; }
        public string Text { get; set; }
    }

    public class PrintingManager
    {
        readonly Chart _chart;

        internal PrintingManager(Chart c)
        {
            _chart = c;
        }

        public void PrintPaint(Graphics g, Rectangle r)
        {
            _chart.Dessine(g, r);
        }

        PrintDocument Document()
        {
            PrintDocument d = new PrintDocument();
            d.PrintPage += (s, e) => PrintPaint(e.Graphics, e.MarginBounds);
            return d;
        }

        public void PrintPreview()
        {
            using (PrintPreviewDialog p = new PrintPreviewDialog { Document = Document() })
                p.ShowDialog();
        }

        public void Print(bool dialogue)
        {
            PrintDocument d = Document();
            if (!dialogue || new PrintDialog { Document = d }.ShowDialog() == DialogResult.OK)
                d.Print();
        }
    }
}
