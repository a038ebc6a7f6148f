/*
 * Checks the oscilloscope side: channel configurations written to XML and read back, how a channel
 * scales samples into points, conversion between CnfVO and ConfVoie, and the calculations
 * CalCulOscillo runs, including the FFT and its window. The Y helpers build a calculation whose
 * parameter string is the function name, run it on the given arrays at a sampling frequency and
 * return the Y of each result point. Echantillons and Sinus build test signals whose cycles fall
 * exactly on FFT lines.
 */
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using ep_tbt;
using ep_tbt.calcul;
using Xunit;

namespace EpMonitor.Tests
{
    public class OscilloTests
    {
        [Fact]
        public void ListConfVoie_ecrite_en_XML_se_relit_dans_l_ordre()
        {
            ListConfVoie l = new ListConfVoie();
            l.Add(new ConfXY { Nom = "XY1", CourbeX = "I1", CourbeY = "U1", Rx = 0, Ry = 1 });
            l.Add(new ConfCalcul { Nom = "somme", NomFct = "A+B", Param = "A+B;0;1" });
            l.Add(new ConfVoie { Nom = "I1", Unite = "A" });
            XmlSerializer s = new XmlSerializer(typeof(ListConfVoie));
            StringWriter w = new StringWriter();
            s.Serialize(w, l);

            // After the round trip, TabIConf lists the plain channel first, then the calculation,
            // then the XY pair, which is not the order in which they were added.
            ListConfVoie r = (ListConfVoie)s.Deserialize(new StringReader(w.ToString()));
            IConf[] t = r.TabIConf;
            Assert.Equal(3, t.Length);
            Assert.Equal("I1", ((ConfVoie)t[0]).Nom);
            Assert.Equal("A+B", ((ConfCalcul)t[1]).NomFct);
            Assert.Equal("A+B;0;1", ((ConfCalcul)t[1]).Param);
            Assert.Equal(TypeVoieOsc.C, t[1].TypeVosc);
            Assert.Equal("U1", ((ConfXY)t[2]).CourbeY);
            Assert.Equal(1, r.NbCalcul);
            // Only the plain channel counts as a channel name. The list row for the calculation
            // shows C in its fourth column.
            Assert.Equal(new[] { "I1" }, r.TabNomVoie);
            Assert.Equal("C", r.Lvitems[1].SubItems[3].Text);
        }

        [Fact]
        public void VoieOscillo_convertit_les_echantillons_en_points()
        {
            VoieOscillo v = new VoieOscillo(new ConfVoie { Nom = "x", Unite = "%" });
            // On a % channel, a sample of 51 gives 20 % (51 / 255 × 100), and the second sample
            // sits at X = 0.5, one step of 0.5.
            var pts = v.GetTabPoint(new[] { 0, 51 }, 0.5);
            Assert.Equal(0.5, pts[1].X);
            Assert.Equal(20.0, pts[1].Y, 6);

            v = new VoieOscillo(0, "x", "inc", 0, false);
            v.ModifVoie("x", "%", false);
            // After ModifVoie switches the channel to %, the full-scale sample 255 gives 100.
            Assert.Equal(100.0, v.Calcul(255), 6);
        }

        [Fact]
        public void CnfVO_et_ConfVoie_se_convertissent_dans_les_deux_sens()
        {
            CnfVO c = new CnfVO { num = 2, nom = "I1", unite = "A", arg_c = 7, _type = TypeVoieOsc.A };
            ConfVoie cv = c.confvoie;
            // num becomes Rang, and arg_c survives the trip back through confvoie.
            Assert.Equal(2, cv.Rang);
            Assert.Equal("A", cv.Unite);
            CnfVO d = new CnfVO();
            d.confvoie = cv;
            Assert.Equal("I1", d.nom);
            Assert.Equal(7, d.arg_c);
        }

        [Fact]
        public void CalCulOscillo_calcule_chaque_fonction()
        {
            double[] a = { 1, 2, 3, 4 };
            double[] b = { 4, 3, 2, 1 };
            Assert.Equal(new double[] { 5, 5, 5, 5 }, Y("A+B", a, b));
            Assert.Equal(new double[] { -3, -1, 1, 3 }, Y("A-B", a, b));
            Assert.Equal(new double[] { 4, 6, 6, 4 }, Y("A*B", a, b));
            Assert.Equal(new double[] { 1, 4, 9, 16 }, Y("A²", a));

            double[] sinus = new double[64];
            for (int i = 0; i < 64; i++) sinus[i] = System.Math.Sin(2 * System.Math.PI * 8 * i / 64);
            double[] fft = Y("FFT(A)", sinus);
            int pic = 0;
            for (int i = 1; i < fft.Length; i++) if (fft[i] > fft[pic]) pic = i;
            Assert.Equal(8, pic);

            CalCulOscillo mg = Cree("FMG(A)", "FMG(A);A;Nb point=4");
            // FMG with Nb point=4 over 8 samples gives 8 − 4 + 1 = 5 points. The first is 2.5, the
            // mean of 1 to 4.
            mg.RunCalcul(new ArrayList { new double[] { 1, 2, 3, 4, 5, 6, 7, 8 } }, 1000);
            Assert.Equal(5, mg.Calcul.TabPoint.Count);
            Assert.Equal(2.5, mg.Calcul.TabPoint[0].Y);

            // Created without a configuration, a calculation takes one through the conf property
            // and runs the same way.
            CalCulOscillo c = new CalCulOscillo();
            c.conf = new ConfCalcul { NomFct = "A+B", Param = "A+B" };
            c.RunCalcul(new ArrayList { a, b }, 1000);
            Assert.Equal(5.0, c.Calcul.TabPoint[0].Y);
        }

        [Fact]
        public void FFT_rend_l_amplitude_des_sinus_sans_faux_pic()
        {
            // 256 points a fe = 10 kHz : raies de 39,0625 Hz, 64 raies montrees (0 a 2500 Hz).
            double[] y = Fft(i => 3 * Sinus(20, i) + 1.5 * Sinus(45, i));
            Assert.Equal(3.0, y[20], 3);
            Assert.Equal(1.5, y[45], 3);

            y = Fft(i => Sinus(100, i));
            Assert.All(y, a => Assert.True(a < 0.01));

            // Blackman : 0,42 sur la raie, 0,04 deux raies plus loin
            CalCulOscillo b = Cree("FFT(A)", "FFT(A);A;x=Backman");
            b.RunCalcul(new ArrayList { Echantillons(256, i => Sinus(20, i)) }, 10000);
            Assert.Equal(0.42, b.Calcul.TabPoint[20].Y, 3);
            Assert.Equal(0.04, b.Calcul.TabPoint[22].Y, 3);

            // 1000 échantillons : la FFT porte sur les 512 premiers
            y = Y("FFT(A)", 10000, Echantillons(1000, i => System.Math.Sin(2 * System.Math.PI * 40 * i / 512)));
            Assert.Equal(128, y.Length);
            Assert.Equal(1.0, y[40], 3);
        }

        static double[] Echantillons(int n, System.Func<int, double> signal)
        {
            double[] e = new double[n];
            for (int i = 0; i < e.Length; i++) e[i] = signal(i);
            return e;
        }

        /// <summary>
        /// The sine completes raie full cycles over 256 samples, so a 256-sample FFT puts it
        /// exactly on line raie.
        /// </summary>
        static double Sinus(int raie, int i)
        {
            return System.Math.Sin(2 * System.Math.PI * raie * i / 256);
        }

        /// <summary>
        /// Builds 256 samples run at fe = 10000, the case the line-spacing comment above describes.
        /// </summary>
        static double[] Fft(System.Func<int, double> signal)
        {
            return Y("FFT(A)", 10000, Echantillons(256, signal));
        }

        [Fact]
        public void ListCalculOscillo_trouve_un_calcul_par_son_nom()
        {
            ListCalculOscillo l = new ListCalculOscillo();
            l.p_calcul = new[] { Cree("A+B", "A+B"), Cree("A-B", "A-B") };
            // Recherche matches on Nom and gives null when no calculation has that name.
            Assert.Equal("A-B", l.Recherche("A-B").Nom);
            Assert.Null(l.Recherche("?"));
        }

        static CalCulOscillo Cree(string fct, string param)
        {
            return new CalCulOscillo(new ConfCalcul { Nom = fct, NomFct = fct, Param = param });
        }

        /// <summary>
        /// Uses fe = 1000 for checks where the sampling frequency does not change the expected
        /// values.
        /// </summary>
        static double[] Y(string fct, params double[][] entrees)
        {
            return Y(fct, 1000, entrees);
        }

        static double[] Y(string fct, uint fe, params double[][] entrees)
        {
            CalCulOscillo c = Cree(fct, fct);
            c.RunCalcul(new ArrayList(entrees), fe);
            var pts = c.Calcul.TabPoint;
            double[] y = new double[pts.Count];
            for (int i = 0; i < y.Length; i++) y[i] = pts[i].Y;
            return y;
        }
    }
}
