/*
 * xUnit tests that drive the PlotterCourbe form and the ChartCmd chart directly, without a running
 * application, and then read back the WinForms Chart they contain. The X-Y test runs one form
 * through its whole life: setup, series and legend, points and automatic axis bounds, the toolbar
 * number boxes, the range menus, centred wheel zoom, image export and clipboard copy, the cursor
 * toggle and closing. The rank test checks that in single-range mode X counts points. The last
 * test checks the axis titles and defaults that ChartCmd sets.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DorviNex;
using ep_monitor.plotteur;
using ep_tbt;
using Xunit;

namespace EpMonitor.Tests
{
    public class PlotterTests
    {
        /// <summary>
        /// Searches only the items one level below the top menus, and First throws when no item has
        /// that Name, so renaming a designer item breaks the tests here.
        /// </summary>
        static ToolStripMenuItem Menu(PlotterCourbe f, string nom)
        {
            return f.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).First(m => m.Name == nom);
        }

        [Fact]
        public void PlotterCourbe_en_X_Y_trace_ses_series_et_regle_ses_axes()
        {
            PlotterCourbe f = new PlotterCourbe();
            bool ferme = false;
            // Subscribed before anything else because the flag is only checked after f.Close() at
            // the end of the test.
            f.close += (s, e) => ferme = true;
            // The channel names given here are the ones AjoutePoint matches later, whatever order
            // its name array uses.
            f.InitCourbe("Charge", "Couple (Nm)", "Vitesse (tr/mn)", new PlageAcq(0, 1000), new PlageAcq(0, 10));
            Chart c = f.Controls.OfType<Chart>().Single();
            ChartArea a = c.ChartAreas[0];
            Assert.Equal("Charge", f.Text);
            Assert.Equal(new Size(780, 516), c.Size);

            // A single series hides its legend entry; the second series shows it, and removing it
            // hides it again.
            f.AjouteSerie("a", Color.Red);
            Assert.False(c.Series[0].IsVisibleInLegend);
            f.AjouteSerie("b", Color.Blue);
            Assert.True(c.Series[0].IsVisibleInLegend);
            f.SupprimeSerie("b");
            Assert.False(c.Series[0].IsVisibleInLegend);

            f.AjoutePoint("a", new[] { "Vitesse (tr/mn)", "Couple (Nm)" }, new[] { 500.0, 5.0 });
            // The names are swapped but the values follow them, so this point is X=1500, Y=12; the
            // asserts then expect AxisX.Maximum 1600 and AxisY.Maximum exactly 12.
            f.AjoutePoint("a", new[] { "Couple (Nm)", "Vitesse (tr/mn)" }, new[] { 12.0, 1500.0 });
            Assert.Equal(2, c.Series[0].Points.Count);
            Assert.Equal(1600.0, a.AxisX.Maximum);
            Assert.Equal(12.0, a.AxisY.Maximum);

            // The boxes are taken in toolbar order; index 0 drives the X minimum and index 3 the Y
            // maximum, so reordering the toolbar changes which bound each index sets.
            ToolStripNumericUpDownItem[] boites = f.Controls.OfType<ToolStrip>()
                .SelectMany(t => t.Items.OfType<ToolStripNumericUpDownItem>()).ToArray();
            Assert.Equal(4, boites.Length);
            boites[0].num_UpDown.Value = 100;
            boites[3].num_UpDown.Value = 8;
            Assert.Equal(100.0, a.AxisX.Minimum);
            Assert.Equal(8.0, a.AxisY.Maximum);

            // Full range restores X minimum 0 and a Y maximum of 12, the largest Y value plotted.
            Menu(f, "plaqueTotaleToolStripMenuItem").PerformClick();
            Assert.Equal(0.0, a.AxisX.Minimum);
            Assert.Equal(12.0, a.AxisY.Maximum);
            Menu(f, "plageAutoToolStripMenuItem").PerformClick();
            // NaN leaves the Y maximum to the chart's automatic scaling, and the label format
            // rounds 1.234 to "1".
            Assert.True(double.IsNaN(a.AxisY.Maximum));
            Assert.Equal("1", string.Format(CultureInfo.InvariantCulture, a.AxisY.LabelStyle.Format, 1.234));

            // zoom centré : la molette vers le haut réduit de moitié la vue autour de son centre
            c.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Name == "zoomCentréeToolStripMenuItem").PerformClick();
            a.AxisX.ScaleView.Zoom(100, 900);
            a.AxisY.ScaleView.Zoom(2, 10);
            // OnMouseWheel is protected on Control, hence the reflection; a delta of 120 is one
            // notch up. X view 100..900 (centre 500, width 800) becomes 300..700, and Y view 2..10
            // (centre 6) becomes 4..8.
            typeof(Control).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.None, 0, 50, 50, 120) });
            Assert.Equal(300.0, a.AxisX.ScaleView.ViewMinimum);
            Assert.Equal(700.0, a.AxisX.ScaleView.ViewMaximum);
            Assert.Equal(4.0, a.AxisY.ScaleView.ViewMinimum);
            Assert.Equal(8.0, a.AxisY.ScaleView.ViewMaximum);
            // Resets the zoom so the exported image shows the whole chart.
            a.AxisX.ScaleView.ZoomReset();
            a.AxisY.ScaleView.ZoomReset();

            f.Size = new Size(600, 400);
            f.Show();
            // Showing the form and pumping messages lays the chart out at the new size before
            // SaveImage, whose PNG width must equal the control width.
            Application.DoEvents();
            string image = Donnees.NouveauDossier() + "courbe.png";
            c.SaveImage(image, ChartImageFormat.Png);
            using (Bitmap b = new Bitmap(image))
                Assert.Equal(c.Width, b.Width);

            // la copie laisse au presse-papiers une image qu'il peut encore lire : le lire ne lève rien
            Menu(f, "copieToolStripMenuItem").PerformClick();
            Assert.NotNull(Clipboard.GetDataObject());

            // The cursor item toggles, so one click leaves it checked.
            Menu(f, "curseurToolStripMenuItem").PerformClick();
            Assert.True(Menu(f, "curseurToolStripMenuItem").Checked);
            f.Close();
            Assert.True(ferme);
        }

        [Fact]
        public void PlotterCourbe_par_rang_etend_X_au_nombre_de_points()
        {
            PlotterCourbe f = new PlotterCourbe();
            f.InitCourbe("Rang", "I (A)", new PlageAcq(0, 10));
            f.AjouteSerie("i", Color.Green);
            Chart c = f.Controls.OfType<Chart>().Single();
            for (int i = 0; i < 12; i++)
                f.AjoutePoint("i", new[] { "I (A)" }, new[] { 1.0 * i });
            // With a single range X is the point rank: 12 points (values 0..11) give an X maximum
            // of 12 and a Y maximum of at least 11.
            Assert.Equal(12.0, c.ChartAreas[0].AxisX.Maximum);
            Assert.True(c.ChartAreas[0].AxisY.Maximum >= 11);
        }

        [Fact]
        public void ChartCmd_Init_et_SetUnite()
        {
            ChartCmd c = new ChartCmd();
            c.ChartAreas.Add(new ChartArea());
            c.Series.Add(new Series("x"));
            // Init replaces the existing series "x" with a single series named "Cmd" and sets the
            // Y maximum to 100.
            c.Init();
            Assert.Equal("Cmd", c.Series.Single().Name);
            Assert.Equal(100.0, c.ChartAreas[0].AxisY.Maximum);
            c.SetUnite("ms", "Nm");
            Assert.Equal("ms", c.ChartAreas[0].AxisX.Title);
            Assert.Equal("Nm", c.ChartAreas[0].AxisY.Title);
        }
    }
}
