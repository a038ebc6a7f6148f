/*
 * Exercises the custom WinForms controls: LED images cut from a strip laid out by state and
 * colour, a ListView saved and reloaded through CSV, DidaGraph's pane switching, point text and
 * probe, and ListParam's inline editors and drops. Private handlers and fields are reached by
 * reflection. ListParamDepot subclasses ListParam to reach its protected message and drop methods.
 * Tests that need real layout show a Form first, so the controls get a size and a screen position,
 * and close it at the end.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorviNex;
using ZedGraph;
using Xunit;

namespace EpMonitor.Tests
{
    public class ControlesTests
    {
        [Fact]
        public void Led16x16_decoupe_sa_case_selon_l_etat_et_la_couleur()
        {
            // bande de test : colonne = état (ON, OFF, DISABLED), ligne = couleur, 16x16 par case
            Bitmap bande = new Bitmap(48, 128);
            using (Graphics g = Graphics.FromImage(bande))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 16, 16);
                g.FillRectangle(Brushes.Gray, 16, 0, 16, 16);
                g.FillRectangle(Brushes.Black, 32, 0, 16, 16);
            }
            // Pixel (8, 8) is the centre of a 16x16 cell in row 0, so each check shows which
            // column the state picked: ON red, OFF gray, DISABLED black.
            Led16x16 led = new Led16x16(bande);
            led.LedState = 0;
            led.LedDraw();
            Assert.Equal(Color.Red.ToArgb(), led.displayimage.GetPixel(8, 8).ToArgb());
            led.LedOff();
            Assert.Equal(Color.Gray.ToArgb(), led.displayimage.GetPixel(8, 8).ToArgb());
            led.LedDisable();
            Assert.Equal(2, led.LedState);
            Assert.Equal(Color.Black.ToArgb(), led.displayimage.GetPixel(8, 8).ToArgb());

            // Built from the same strip, PictureBoxLed starts in the OFF column.
            PictureBoxLed pb = new PictureBoxLed(null, null, bande);
            Assert.Equal(Color.Gray.ToArgb(), ((Bitmap)pb.Image).GetPixel(8, 8).ToArgb());
            pb.LedOn();
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)pb.Image).GetPixel(8, 8).ToArgb());
        }

        [Fact]
        public void CsvData_sauve_et_recharge_une_ListView()
        {
            ListView lv = new ListView();
            lv.Columns.Add("Nom");
            lv.Columns.Add("Valeur");
            lv.Items.Add(new ListViewItem(new[] { "a", "1" }));
            lv.Items.Add(new ListViewItem(new[] { "b", "2" }));
            string f = Donnees.NouveauDossier() + "l.csv";
            CsvData c = new CsvData();
            c.SaveListViewCsv(f, lv);

            ListView lu = new ListView();
            lu.Columns.Add("Nom");
            lu.Columns.Add("Valeur");
            c.LoadListViewCsv(f, lu);
            Assert.Equal(2, lu.Items.Count);
            Assert.Equal("2", lu.Items[1].SubItems[1].Text);

            // This list has a single column against the two saved in the file, and loading leaves
            // its existing item in place.
            ListView autre = new ListView();
            autre.Columns.Add("Seule");
            autre.Items.Add("garde");
            c.LoadListViewCsv(f, autre);
            Assert.Equal("garde", autre.Items[0].Text);
        }

        [Fact]
        public void DidaGraph_montre_un_plan_puis_tous_et_le_texte_du_point()
        {
            DidaGraph g = new DidaGraph();
            GraphPane p1 = new GraphPane();
            p1.XAxis.Title.Text = "Temps (ms)";
            p1.YAxis.Title.Text = "A";
            GraphPane p2 = new GraphPane();
            g.RazPanel();
            g.AjoutePanel(p1);
            g.AjoutePanel(p2);
            g.ShowOneGraph(1);
            Assert.Same(p2, g.MasterPane.PaneList.Single());
            g.ShowAllGraph();
            Assert.Equal(new[] { p1, p2 }, g.MasterPane.PaneList);

            CurveItem c = p1.AddCurve("i", new[] { 1.5 }, new[] { 2.25 }, Color.Red);
            // PointValueEvent is a private ZedGraphControl field, read by reflection to call the
            // point-text handler DidaGraph installed. The expected text pairs each value with the
            // unit taken from its axis title: ms from "Temps (ms)" and A from "A".
            var texte = (ZedGraphControl.PointValueHandler)typeof(ZedGraphControl)
                .GetField("PointValueEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g);
            Assert.Equal("1.5 ms 2.25 A", texte(g, p1, c, 0));
        }

        /// <summary>
        /// Calls a private DidaGraph mouse handler by name with one left click at (x, y), passing
        /// the graph itself as sender.
        /// </summary>
        static void Souris(DidaGraph g, string gestion, int x, int y)
        {
            typeof(DidaGraph).GetMethod(gestion, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(g, new object[] { g, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void DidaGraph_sonde_une_courbe_sur_l_axe_secondaire_du_second_plan()
        {
            // The form is shown so the graph gets its docked size. Drawing once into a bitmap then
            // lays out the panes, so that Scale.Transform returns pixel positions.
            Form f = new Form { Size = new Size(400, 640) };
            DidaGraph g = new DidaGraph { Dock = DockStyle.Fill };
            f.Controls.Add(g);
            f.Show();
            GraphPane p1 = new GraphPane();
            GraphPane p2 = new GraphPane();
            p2.YAxis.Scale.Min = 0;
            p2.YAxis.Scale.Max = 100;
            int i = p2.AddYAxis("B");
            p2.YAxisList[i].Scale.Min = 0;
            p2.YAxisList[i].Scale.Max = 10;
            LineItem c = p2.AddCurve("b", new[] { 5.0 }, new[] { 5.0 }, Color.Red);
            c.YAxisIndex = i;
            g.RazPanel();
            g.AjoutePanel(p1);
            g.AjoutePanel(p2);
            g.ShowAllGraph();
            using (Bitmap b = new Bitmap(g.Width, g.Height))
            using (Graphics gr = Graphics.FromImage(b))
                g.MasterPane.Draw(gr);

            // Switches the graph to probe mode. The press goes on the curve point (5, 5) in the
            // secondary axis's pixels, and the release 20 pixels to the right, near the top of the
            // second chart.
            typeof(DidaGraph).GetMethod("ModeSonde", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { null, null });
            int x = (int)p2.XAxis.Scale.Transform(5.0);
            Souris(g, "DidaGraph_MouseDownEvent", x, (int)p2.YAxisList[i].Scale.Transform(5.0));
            Souris(g, "DidaGraph_MouseUpEvent", x + 20, (int)p2.Chart.Rect.Top + 10);
            ArrowObj fleche = p2.GraphObjList.OfType<ArrowObj>().Single();
            // The arrow end is expected in primary-axis units: 5 on the secondary 0–10 scale sits
            // at the same height as 50 on the primary 0–100 scale. The label is expected to end
            // with the secondary axis title.
            Assert.Equal(50.0, fleche.Location.Y2, 6);
            Assert.EndsWith("B", p2.GraphObjList.OfType<TextObj>().Single().Text);
            f.Close();
        }

        /// <summary>
        /// Lets the test simulate a scroll and a drop without a real mouse.
        /// </summary>
        class ListParamDepot : ListParam
        {
            public void Defile()
            {
                // Hands the message straight to WndProc with empty parameters, as the list would
                // receive it when scrolled.
                Message m = Message.Create(Handle, 0x0115, System.IntPtr.Zero, System.IntPtr.Zero);
                WndProc(ref m);
            }

            public void Depose(ListViewItem source, ListViewItem cible)
            {
                Rectangle r = cible.Bounds;
                // The drop point is two pixels inside the target row's left edge, at half its
                // height. It is converted to screen coordinates because DragEventArgs carries
                // screen positions.
                Point p = PointToScreen(new Point(r.X + 2, r.Y + r.Height / 2));
                OnDragDrop(new DragEventArgs(new DataObject(source), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            }
        }

        [Fact]
        public void ListParam_edite_la_ligne_choisie_et_prend_une_valeur_deposee()
        {
            Form f = new Form();
            ListParamDepot l = new ListParamDepot { View = View.Details, Dock = DockStyle.Fill };
            l.Columns.Add("Nom", 100);
            l.Columns.Add("Valeur", 100);
            f.Controls.Add(l);
            f.Show();
            // The first editor is a NumericUpDown. The second is a ComboBox, whose first item
            // becomes that row's shown value.
            NumericUpDown n = new NumericUpDown { Value = 3 };
            ComboBox cb = new ComboBox();
            cb.Items.AddRange(new object[] { "marche", "arret" });
            l.AjouteParam("consigne", n);
            l.AjouteParam("mode", cb);
            l.AjouteLigne(new ListViewItem(new[] { "mesure", "" }));
            l.AjouteLigne(new ListViewItem("simple"));
            List<string> recus = new List<string>();
            l.OnParam += (s, e) => recus.Add(e.Param + "=" + e.Valeur);
            Assert.Equal("marche", l.Items[1].SubItems[1].Text);

            // Selecting a parameter row shows its editor. Moving the selection to another row
            // writes the edited value back into the first row and raises OnParam once.
            l.Items[0].Selected = true;
            Assert.True(n.Visible);
            n.Value = 7;
            l.Items[0].Selected = false;
            l.Items[1].Selected = true;
            Assert.Equal("7", l.Items[0].SubItems[1].Text);
            Assert.Equal(new[] { "consigne=7" }, recus);

            // défiler avec l'éditeur ouvert le valide
            cb.SelectedIndex = 1;
            l.Defile();
            Assert.Equal("arret", l.Items[1].SubItems[1].Text);
            Assert.Equal(new[] { "consigne=7", "mode=arret" }, recus);

            // Three drops: onto a plain row with an empty value, which accepts 12; onto the
            // NumericUpDown row, which keeps 7 and raises no event; and onto the one-column row,
            // which gains a value sub-item.
            l.Depose(new ListViewItem(new[] { "x", "12" }), l.Items[2]);
            l.Depose(new ListViewItem(new[] { "x", "13" }), l.Items[0]);
            l.Depose(new ListViewItem(new[] { "x", "14" }), l.Items[3]);
            Assert.Equal("12", l.Items[2].SubItems[1].Text);
            Assert.Equal("7", l.Items[0].SubItems[1].Text);
            Assert.Equal("14", l.Items[3].SubItems[1].Text);
            Assert.Equal(new[] { "consigne=7", "mode=arret", "mesure=12", "simple=14" }, recus);
            f.Close();
        }
    }
}
