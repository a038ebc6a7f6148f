/*
 * Shows named line series on one chart area in a form and lets the user print, copy, save, zoom
 * and rescale them. One of the two InitCourbe overloads sets the mode. The three-argument one
 * plots values against their rank and nulls _p_x. The five-argument one plots X/Y pairs and binds
 * the four toolbar numeric items to the axis bounds. Series must be created with AjouteSerie
 * before points arrive, since every point method looks the series up by name and silently ignores
 * unknown names. AjoutePoint picks values out of named arrays by matching the axis titles and
 * hands them to AddPoint, which widens the PlageAcq ranges and the axes when a value fails
 * TestPlage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Printing;
using ep_tbt;

namespace ep_monitor.plotteur
{
    public partial class PlotterCourbe : Form
    {
        /// <summary>
        /// When true, chart1_MouseMove moves both chart cursors to the mouse position over data
        /// points; toggled by curseurToolStripMenuItem_Click from either menu.
        /// </summary>
        private bool _curseur;
        /// <summary>
        /// Chooses the wheel-zoom mode in chart1_MouseWhell: shrink the view around its own centre
        /// instead of re-centring it on the mouse.
        /// </summary>
        private bool _zoom_centre;

        /// <summary>
        /// X range of the plot, set to null by the rank overload of InitCourbe; AjoutePoint, the
        /// tooltip and plaqueTotaleToolStripMenuItem_Click test this null to tell rank mode from
        /// X/Y mode.
        /// </summary>
        private PlageAcq _p_x;
        /// <summary>
        /// Y range, tested and widened by both AddPoint overloads and read back by
        /// plaqueTotaleToolStripMenuItem_Click to restore the Y axis.
        /// </summary>
        private PlageAcq _p_y;
        // Evenement de fermeture de la fenetre
        public event EventHandler close = null;

        public PlotterCourbe()
        {
            InitializeComponent();
            // The wheel handler is attached here rather than in InitializeComponent.
            this.chart1.MouseWheel += new MouseEventHandler(chart1_MouseWhell);
            // Both ranges start as new objects, so _p_y is not null even before an InitCourbe
            // call.
            _p_x = new PlageAcq();
            _p_y = new PlageAcq();
            _curseur = false;
            _zoom_centre = false;
        }

        /// <summary>
        /// Rank mode: X is the point index, titled "Rang". The toolbar numeric items are neither
        /// set nor wired by this overload, so they have no effect on the axes in this mode.
        /// </summary>
        public void InitCourbe(
            string titre,
            string n_s,
            PlageAcq p_y)
        {
            this.Text = titre;
            this.chart1.Series.Clear();
            chart1.Titles.Add(titre);
            // A null _p_x is what marks rank mode for the rest of the class.
            _p_x = null;
            _p_y = p_y;

            this.chart1.ChartAreas[0].AxisX.Title = "Rang";
            this.chart1.ChartAreas[0].AxisX.TitleAlignment = StringAlignment.Center;
            this.chart1.ChartAreas[0].AxisX.TextOrientation = TextOrientation.Horizontal;
            // The 0..10 X range only holds until the first AddPoint(n, y), which sets Maximum to
            // the point count.
            this.chart1.ChartAreas[0].AxisX.Minimum = 0;
            this.chart1.ChartAreas[0].AxisX.Maximum = 10;
            this.chart1.ChartAreas[0].AxisY.Minimum = p_y.min;
            this.chart1.ChartAreas[0].AxisY.Maximum = p_y.max;
            this.chart1.ChartAreas[0].AxisY.LabelStyle.Format = p_y.f_deci;
            this.chart1.ChartAreas[0].AxisY.Interval = p_y.Interval;
            this.chart1.ChartAreas[0].AxisY.Title = n_s;

            this.chart1.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.LightBlue;
            this.chart1.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.LightGray;
            this.chart1.ChartAreas[0].BackColor = Color.AntiqueWhite;
            this.chart1.ChartAreas[0].BackSecondaryColor = Color.White;
            this.chart1.ChartAreas[0].BackGradientStyle = GradientStyle.HorizontalCenter;
            // Cursor movement on Y snaps to steps of p_y.pas.
            this.chart1.ChartAreas[0].CursorY.Interval = p_y.pas;

            // Dashed black reference line at Y = 0 across the whole clipped area.
            HorizontalLineAnnotation horizontalLineAnnotation1 = new HorizontalLineAnnotation();
            horizontalLineAnnotation1.Y = 0;
            horizontalLineAnnotation1.IsInfinitive = true;
            horizontalLineAnnotation1.AxisY = this.chart1.ChartAreas[0].AxisY;
            horizontalLineAnnotation1.ClipToChartArea = this.chart1.ChartAreas[0].Name;
            horizontalLineAnnotation1.Name = "lineHori";
            horizontalLineAnnotation1.LineWidth = 1;
            horizontalLineAnnotation1.LineColor = Color.Black;
            horizontalLineAnnotation1.LineDashStyle = ChartDashStyle.DashDot;
            chart1.Annotations.Add(horizontalLineAnnotation1);
        }

        /// <summary>
        /// X/Y mode: both axes take their bounds, label formats and cursor steps from the given
        /// ranges, and both zero lines are drawn.
        /// </summary>
        public void InitCourbe(
            string titre,
            string n_s,
            string a_x,
            PlageAcq p_x,
            PlageAcq p_y)
        {
            this.Text = titre;
            this.chart1.Series.Clear();

            chart1.Titles.Add(titre);
            _p_x = p_x;
            _p_y = p_y;

            this.chart1.ChartAreas[0].AxisX.Title = a_x;
            this.chart1.ChartAreas[0].AxisX.TitleAlignment = StringAlignment.Center;
            this.chart1.ChartAreas[0].AxisX.TextOrientation = TextOrientation.Horizontal;
            this.chart1.ChartAreas[0].AxisX.Minimum = p_x.min;
            this.chart1.ChartAreas[0].AxisX.Maximum = p_x.max;
            this.chart1.ChartAreas[0].AxisX.Interval = p_x.Interval;
            this.chart1.ChartAreas[0].AxisY.Minimum = p_y.min;
            this.chart1.ChartAreas[0].AxisY.Maximum = p_y.max;
            this.chart1.ChartAreas[0].AxisY.Interval = p_y.Interval;
            this.chart1.ChartAreas[0].AxisX.LabelStyle.Format = p_x.f_deci;
            this.chart1.ChartAreas[0].AxisY.LabelStyle.Format = p_y.f_deci;
            this.chart1.ChartAreas[0].AxisY.Title = n_s;

            this.chart1.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.LightBlue;
            this.chart1.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.LightGray;
            this.chart1.ChartAreas[0].BackColor = Color.AntiqueWhite;
            this.chart1.ChartAreas[0].BackSecondaryColor = Color.White;
            this.chart1.ChartAreas[0].BackGradientStyle = GradientStyle.HorizontalCenter;
            // Cursor steps on both axes follow the pas of each range.
            this.chart1.ChartAreas[0].CursorX.Interval = p_x.pas;
            this.chart1.ChartAreas[0].CursorY.Interval = p_y.pas;

            // Dessin du zéro X
            VerticalLineAnnotation verticalLineAnnotation1 = new VerticalLineAnnotation();
            verticalLineAnnotation1.X = 0;
            verticalLineAnnotation1.IsInfinitive = true;
            verticalLineAnnotation1.AxisX = this.chart1.ChartAreas[0].AxisX;
            verticalLineAnnotation1.ClipToChartArea = this.chart1.ChartAreas[0].Name;
            verticalLineAnnotation1.Name = "lineVert";
            verticalLineAnnotation1.LineWidth = 1;
            verticalLineAnnotation1.LineColor = Color.Black;
            verticalLineAnnotation1.LineDashStyle = ChartDashStyle.DashDot;
            chart1.Annotations.Add(verticalLineAnnotation1);
            // Dessin du zéro Y
            HorizontalLineAnnotation horizontalLineAnnotation1 = new HorizontalLineAnnotation();
            horizontalLineAnnotation1.Y = 0;
            horizontalLineAnnotation1.IsInfinitive = true;
            horizontalLineAnnotation1.AxisY = this.chart1.ChartAreas[0].AxisY;
            horizontalLineAnnotation1.ClipToChartArea = this.chart1.ChartAreas[0].Name;
            horizontalLineAnnotation1.Name = "lineHori";
            horizontalLineAnnotation1.LineWidth = 1;
            horizontalLineAnnotation1.LineColor = Color.Black;
            horizontalLineAnnotation1.LineDashStyle = ChartDashStyle.DashDot;
            chart1.Annotations.Add(horizontalLineAnnotation1);

            // Initialisation des valeurs min et max pour les scrolleurs numériques.
            this.toolStripNumericUpDownItem1.Size = new Size(51, 23);
            // Items 1 to 4 drive X min, X max, Y min and Y max. Only the lower bound is set on the
            // min items and only the upper bound on the max items.
            this.toolStripNumericUpDownItem1.num_UpDown.Minimum = Convert.ToDecimal(p_x.min);
            this.toolStripNumericUpDownItem1.num_UpDown.DecimalPlaces = p_x.Deci;
            // Tenir les deux actions ci dessous dans l'ordre
            this.toolStripNumericUpDownItem1.num_UpDown.Value = Convert.ToDecimal(p_x.min);
            // Setting Value before subscribing means the initial assignment does not call the
            // handler, so the axis keeps the bound just set from p_x.
            this.toolStripNumericUpDownItem1.num_UpDown.ValueChanged += new EventHandler(numericUpDown1_ValueChanged);

            this.toolStripNumericUpDownItem2.num_UpDown.DecimalPlaces = p_x.Deci;
            this.toolStripNumericUpDownItem2.num_UpDown.Maximum = Convert.ToDecimal(p_x.max);
            this.toolStripNumericUpDownItem2.num_UpDown.Value = Convert.ToDecimal(p_x.max);
            this.toolStripNumericUpDownItem2.num_UpDown.ValueChanged += new EventHandler(numericUpDown2_ValueChanged);

            this.toolStripNumericUpDownItem3.num_UpDown.DecimalPlaces = p_y.Deci;
            this.toolStripNumericUpDownItem3.num_UpDown.Minimum = Convert.ToDecimal(p_y.min);
            this.toolStripNumericUpDownItem3.num_UpDown.Value = Convert.ToDecimal(p_y.min);
            this.toolStripNumericUpDownItem3.num_UpDown.ValueChanged += new EventHandler(numericUpDown3_ValueChanged);

            this.toolStripNumericUpDownItem4.num_UpDown.DecimalPlaces = p_y.Deci;
            this.toolStripNumericUpDownItem4.num_UpDown.Maximum = Convert.ToDecimal(p_y.max);
            this.toolStripNumericUpDownItem4.num_UpDown.Value = Convert.ToDecimal(p_y.max);
            this.toolStripNumericUpDownItem4.num_UpDown.ValueChanged += new EventHandler(numericUpDown4_ValueChanged);
        }

        /// <summary>
        /// Each of the four handlers copies its control's decimal value, as a double, into one axis
        /// bound and then forces a repaint. This one sets the X minimum.
        /// </summary>
        void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            double val = Convert.ToDouble(this.toolStripNumericUpDownItem1.num_UpDown.Value);
            this.chart1.ChartAreas[0].AxisX.Minimum = val;
            chart1.Update();
            this.chart1.Invalidate();
        }

        /// <summary>
        /// Writes the X maximum from toolbar item 2.
        /// </summary>
        void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            double val = Convert.ToDouble(this.toolStripNumericUpDownItem2.num_UpDown.Value);
            this.chart1.ChartAreas[0].AxisX.Maximum = val;
            chart1.Update();
            this.chart1.Invalidate();
        }

        /// <summary>
        /// Writes the Y minimum from toolbar item 3.
        /// </summary>
        void numericUpDown3_ValueChanged(object sender, EventArgs e)
        {
            double val = Convert.ToDouble(this.toolStripNumericUpDownItem3.num_UpDown.Value);
            this.chart1.ChartAreas[0].AxisY.Minimum = val;
            chart1.Update();
            this.chart1.Invalidate();
        }

        /// <summary>
        /// Writes the Y maximum from toolbar item 4.
        /// </summary>
        void numericUpDown4_ValueChanged(object sender, EventArgs e)
        {
            double val = Convert.ToDouble(this.toolStripNumericUpDownItem4.num_UpDown.Value);
            this.chart1.ChartAreas[0].AxisY.Maximum = val;
            chart1.Update();
            this.chart1.Invalidate();
        }

        // Ajuste les légendes
        private void SetLegend()
        {
            // Legend entries are shown only when there is more than one series: with 1 series all
            // are hidden, with 2 both are shown.
            bool visible = false;    
            if (this.chart1.Series.Count > 1)
                visible = true;

            foreach (Series serie in this.chart1.Series)
            {
                serie.IsVisibleInLegend = visible;
            }
        }

        /// <summary>
        /// Unit text between the first '(' and the first ')' of the X axis title. For "Temps (s)",
        /// '(' is at 6 and ')' at 8, so sz = 2 and Substring(7, 1) gives "s". Without both
        /// parentheses it is "". The tooltip appends it after the value.
        /// </summary>
        private string UniteX
        {
            get
            {
                string uniteX = this.chart1.ChartAreas[0].AxisX.Title;
                // Si il y a des parentheses.
                if (uniteX.Contains('(') && uniteX.Contains(')'))
                {
                    int sz = uniteX.IndexOf(')') - uniteX.IndexOf('(');
                    return uniteX.Substring(uniteX.IndexOf('(') + 1, sz - 1);
                }
                return "";
            }
        }

        /// <summary>
        /// Same extraction rule as UniteX, applied to the Y axis title.
        /// </summary>
        private string UniteY
        {
            get
            {
                string uniteY = this.chart1.ChartAreas[0].AxisY.Title;
                if (uniteY.Contains('(') && uniteY.Contains(')'))
                {
                    int sz = uniteY.IndexOf(')') - uniteY.IndexOf('(');
                    return uniteY.Substring(uniteY.IndexOf('(') + 1, sz - 1);
                }
                return "";
            }
        }

        /// <summary>
        /// Adds a square-marker line series on the primary Y axis. Its legend flag is then
        /// recomputed for all series by SetLegend.
        /// </summary>
        public void AjouteSerie(string n_s, Color c)
        {
            Series serie1 = new Series(n_s);
            serie1.Color = c;
            serie1.ChartType = SeriesChartType.Line;
            serie1.MarkerStyle = MarkerStyle.Square;
            serie1.IsVisibleInLegend = false;
            serie1.YAxisType = AxisType.Primary;
            this.chart1.Series.Add(serie1);
            SetLegend();
        }

        /// <summary>
        /// An unknown name removes nothing, but the legend is still recomputed.
        /// </summary>
        public void SupprimeSerie(string n_s)
        {
            Series serie1 = RechercheSerie(n_s);
            if (serie1 != null)
            {
                chart1.Series.Remove(serie1);
            }
            SetLegend();
        }

        /// <summary>
        /// Linear search by exact name that returns the first match. Callers treat null as "ignore
        /// this call".
        /// </summary>
        private Series RechercheSerie(string n)
        {
            foreach (Series serie in this.chart1.Series)
            {
                if (serie.Name == n)
                {
                    return serie;
                }
            }
            return null;
        }

        /// <summary>
        /// Rank-mode add. AddY appends the point with its index as X, and the X maximum follows the
        /// count: after the 12th point AxisX.Maximum is 12. If y fails TestPlage, the range is
        /// widened first and both Y bounds are reloaded from it.
        /// </summary>
        public void AddPoint(string n, double y)
        {
            Series serie = RechercheSerie(n);
            if (serie != null)
            {
                if (!_p_y.TestPlage(y))
                {
                    _p_y.AjustePlage(y);
                    chart1.ChartAreas[0].AxisY.Maximum = _p_y.max;
                    chart1.ChartAreas[0].AxisY.Minimum = _p_y.min;
                }
                serie.Points.AddY(y);
                chart1.ChartAreas[0].AxisX.Maximum = serie.Points.Count;
                this.chart1.Update();
                this.chart1.Invalidate();
            }
        }

        /// <summary>
        /// X/Y-mode add. Each coordinate is checked against its own range, and only a failing axis
        /// is widened and reloaded before AddXY stores the pair. It reads _p_x, so it belongs to
        /// the five-argument InitCourbe setup.
        /// </summary>
        public void AddPoint(string n, double x, double y)
        {
            Series serie = RechercheSerie(n);
            if (serie != null)
            {
                if (!_p_x.TestPlage(x))
                {
                    _p_x.AjustePlage(x);
                    chart1.ChartAreas[0].AxisX.Maximum = _p_x.max;
                    chart1.ChartAreas[0].AxisX.Minimum = _p_x.min;
                }
                if (!_p_y.TestPlage(y))
                {
                    _p_y.AjustePlage(y);
                    chart1.ChartAreas[0].AxisY.Maximum = _p_y.max;
                    chart1.ChartAreas[0].AxisY.Minimum = _p_y.min;
                }
                serie.Points.AddXY(x, y);
                this.chart1.Update();
                this.chart1.Invalidate();
            }
            this.chart1.Update();
            chart1.Invalidate();
        }

        /// <summary>
        /// Empties the series but keeps it in the chart and legend, unlike SupprimeSerie. The axis
        /// bounds are left as they are.
        /// </summary>
        public void SupprimerCourbe(string n)
        {
            Series serie = RechercheSerie(n);
            if (serie != null)
            {
                serie.Points.Clear();
                this.chart1.Update();
            }
        }

        /// <summary>
        /// Removes the point at position r of the named series. The axis bounds are not changed.
        /// </summary>
        public void SupprimePoint(string n, int r)
        {
            Series serie = RechercheSerie(n);
            if (serie != null)
            {
                serie.Points.RemoveAt(r);
                this.chart1.Update();
            }
        }

        /// <summary>
        /// t_n and t_f are parallel: a name equal to an axis title selects the value at the same
        /// index. In rank mode the first Y-title match adds a point at once. In X/Y mode the point
        /// is added when cpt reaches 2. Example: titles "Temps (s)" and "U (V)", t_n = {"U (V)",
        /// "Temps (s)"}, t_f = {3.2, 0.5}. i = 0 sets y = 3.2; i = 1 sets x = 0.5, giving
        /// AddPoint(n, 0.5, 3.2). If a title is never matched, nothing is added.
        /// </summary>
        public void AjoutePoint(string n_serie, string[] t_n, double[] t_f)
        {
            int i = 0;
            double x = 0;
            double y = 0;
            int cpt  = 0;

            foreach (string n in t_n)
            {
                if (chart1.ChartAreas[0].AxisX.Title == n)
                {
                    x = t_f[i];
                    cpt++;
                }
                if (chart1.ChartAreas[0].AxisY.Title == n)
                {
                    y = t_f[i];
                    cpt++;
                    if (_p_x == null)
                    {
                        this.AddPoint(n_serie, y);
                        return;
                    }
                }
                if (cpt == 2)
                {
                    this.AddPoint(n_serie, x, y);
                    return;
                }
                i++;
            }  
            return;
        }

        /// <summary>
        /// Places the chart below the menu and toolbar with 10 px side margins. For a 800x600
        /// client area, a 25 px toolbar and a 24 px menu, the chart goes to (10, 54) with size
        /// 780x516.
        /// </summary>
        private void PlotterCourbe_Resize(object sender, EventArgs e)
        {
            Size cs = this.ClientSize;
            this.chart1.Location = new System.Drawing.Point(10, 5+toolStrip1.Height+menuStrip1.Height);
            this.chart1.Size = new Size(cs.Width - 20, cs.Height - (35 + toolStrip1.Height + menuStrip1.Height));
        }
        // Affiche les coordonnées des points
        private void chart1_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            // Only data points get a tooltip. The format string uses each range's format plus the
            // unit taken from the axis title. In rank mode only placeholder {1} appears, so the X
            // value is passed but not shown.
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {
                int i = e.HitTestResult.PointIndex;
                DataPoint dp = e.HitTestResult.Series.Points[i];
                string s = "";
                if (_p_x != null)
                    s = "{0:" + _p_x.format + "} " + UniteX + "; {1:" +_p_y.format + "} " + UniteY;
                else
                    s = "{1:" + _p_y.format + "} " + UniteY;
                e.Text = string.Format(s,dp.XValue,dp.YValues[0]);
            }
        }

        /// <summary>
        /// Draws the chart into a fixed 150x150 rectangle at (10, 30) on each printed page,
        /// whatever the page size.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            this.chart1.Printing.PrintPaint(e.Graphics, new Rectangle(10, 30, 150, 150));
        }

        private void printPerviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.chart1.Printing.PrintPreview();
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
           // Passing true shows the print dialog before printing.
           this.chart1.Printing.Print(true);
        }

        private void copieToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MemoryStream ms = new MemoryStream();
            // The chart is rendered to a BMP in memory and the bitmap is placed on the clipboard,
            // which keeps it (and its stream) until a paste reads it: neither is disposed here.
            chart1.SaveImage(ms, ChartImageFormat.Bmp);
            Bitmap clippedImage = new Bitmap(ms);
            Clipboard.SetImage(clippedImage);
        }

        // Evenement Closed
        private void PlotterCourbe_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Raised after the form has closed, with this form as sender, so the owner can drop
            // its reference.
            if (this.close != null)
                this.close(this, new EventArgs());
        }

        /// <summary>
        /// NaN bounds let the chart compute the axes from the data, and RecalculateAxesScale
        /// applies them. Both the Edit item and the context-menu item call this handler. Wheel zoom
        /// views are not reset.
        /// </summary>
        private void plageAutoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chart1.ChartAreas[0].AxisY.Maximum = Double.NaN;
            chart1.ChartAreas[0].AxisY.Minimum = Double.NaN;
            chart1.ChartAreas[0].AxisX.Maximum = Double.NaN;
            chart1.ChartAreas[0].AxisX.Minimum = Double.NaN;
            chart1.ChartAreas[0].RecalculateAxesScale();
        }

        /// <summary>
        /// Restores the axes to the stored ranges, which include any widening done by AddPoint. X
        /// is restored only in X/Y mode.
        /// </summary>
        private void plaqueTotaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_p_x != null)
            {
                chart1.ChartAreas[0].AxisX.Maximum = _p_x.max;
                chart1.ChartAreas[0].AxisX.Minimum = _p_x.min;
            }
            chart1.ChartAreas[0].AxisY.Maximum = _p_y.max;
            chart1.ChartAreas[0].AxisY.Minimum = _p_y.min;
            chart1.ChartAreas[0].RecalculateAxesScale();
        }

        /// <summary>
        /// Cursors move only while cursor mode is on and the hit test reports a data point under
        /// the mouse.
        /// </summary>
        private void chart1_MouseMove(object sender, MouseEventArgs e)
        {
            if (_curseur)
            {
                HitTestResult result = this.chart1.HitTest(e.X, e.Y);
                if (result.ChartElementType == ChartElementType.DataPoint)
                {
                    Point p = new Point(e.X, e.Y);
                    chart1.ChartAreas[0].CursorX.SetCursorPixelPosition(p, true);
                    chart1.ChartAreas[0].CursorY.SetCursorPixelPosition(p, true);
                    this.chart1.Invalidate();
                }
            }
        }

        /// <summary>
        /// Both menu items share this handler and their check marks are kept in step. Turning the
        /// mode off sets the cursor positions to NaN, which removes the cursor lines.
        /// </summary>
        private void curseurToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!_curseur)
            {
                _curseur = true;
                curseurToolStripMenuItem.Checked = true;
                toolStripMenuItem2.Checked = true;
            }
            else
            {
                curseurToolStripMenuItem.Checked = false;
                toolStripMenuItem2.Checked = false;
                _curseur = false;
                chart1.ChartAreas[0].CursorX.SetCursorPosition(Double.NaN);
                chart1.ChartAreas[0].CursorY.SetCursorPosition(Double.NaN);
                this.chart1.Invalidate();
            }
        }

        /// <summary>
        /// Always writes JPEG, whatever extension the user types in the dialog.
        /// </summary>
        private void sauvegarderCommeImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == saveImage.ShowDialog())
            {
                this.chart1.SaveImage(saveImage.FileName, ChartImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Giving the chart focus lets it receive wheel events while the mouse is over it.
        /// MouseLeave hands focus back to the form.
        /// </summary>
        private void chart1_MouseEnter(object sender, EventArgs e)
        {
            chart1.Focus();
        }

        private void chart1_MouseLeave(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Wheel down resets both axes to the full view in one step. Wheel up in the default mode
        /// keeps the view width and re-centres it on the value under the mouse: with view 0..10 and
        /// the mouse at 7, X becomes 2..12. Any exception from the conversion or zoom calls is
        /// swallowed.
        /// </summary>
        private void chart1_MouseWhell(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Delta < 0) // Scrolled down.
                {
                    this.chart1.ChartAreas[0].AxisX.ScaleView.ZoomReset();
                    this.chart1.ChartAreas[0].AxisY.ScaleView.ZoomReset();
                }

                if (e.Delta > 0) // Scrolled up.
                {
                    double xMin = this.chart1.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
                    double xMax = this.chart1.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
                    double yMin = this.chart1.ChartAreas[0].AxisY.ScaleView.ViewMinimum;
                    double yMax = this.chart1.ChartAreas[0].AxisY.ScaleView.ViewMaximum;

                    double aX1 = 0, aX2 = 0, aY1 = 0, aY2 = 0;
                    if (!_zoom_centre)
                    {
                        aX1 = this.chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X) - (xMax - xMin) / 2;
                        aX2 = this.chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X) + (xMax - xMin) / 2;
                        aY1 = this.chart1.ChartAreas[0].AxisY.PixelPositionToValue(e.Location.Y) - (yMax - yMin) / 2;
                        aY2 = this.chart1.ChartAreas[0].AxisY.PixelPositionToValue(e.Location.Y) + (yMax - yMin) / 2;
                    }
                    else
                    {
                        // Zoom centré : the window is halved around its centre, 0..10 becomes 2.5..7.5.
                        aX1 = xMin + (xMax - xMin) / 4;
                        aX2 = xMax - (xMax - xMin) / 4;
                        aY1 = yMin + (yMax - yMin) / 4;
                        aY2 = yMax - (yMax - yMin) / 4;
                    }
                    this.chart1.ChartAreas[0].AxisX.ScaleView.Zoom(aX1, aX2);
                    this.chart1.ChartAreas[0].AxisY.ScaleView.Zoom(aY1, aY2);
                }
            }
            catch { }
        }

        private void saveImage_FileOk(object sender, CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// Flips the zoom mode and its check mark. The next wheel-up reads the new mode.
        /// </summary>
        private void zoomCentréeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!_zoom_centre)
            {
                _zoom_centre = true;
                zoomCentréeToolStripMenuItem.Checked = true;
            }
            else
            {
                zoomCentréeToolStripMenuItem.Checked = false;
                _zoom_centre = false;
            }
        }
    }
}
