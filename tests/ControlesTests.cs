using System.Drawing;
using System.Windows.Forms;
using DorviNex;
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
            Led16x16 led = new Led16x16(bande);
            led.LedState = 0;
            led.LedDraw();
            Assert.Equal(Color.Red.ToArgb(), led.displayimage.GetPixel(8, 8).ToArgb());
            led.LedOff();
            Assert.Equal(Color.Gray.ToArgb(), led.displayimage.GetPixel(8, 8).ToArgb());
            led.LedDisable();
            Assert.Equal(2, led.LedState);
            Assert.Equal(Color.Black.ToArgb(), led.displayimage.GetPixel(8, 8).ToArgb());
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

            ListView autre = new ListView();
            autre.Columns.Add("Seule");
            autre.Items.Add("garde");
            c.LoadListViewCsv(f, autre);
            Assert.Equal("garde", autre.Items[0].Text);
        }
    }
}
