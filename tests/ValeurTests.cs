/*
 * Tests of EpValeur conversions between the raw register value and the engineering value chosen by
 * the unit text, including the parameters that change them (Gain, codeur, Tev, modePRF, Div,
 * PERIODE). Each assert pins one worked pair, so changing a factor shows up here. The last test
 * serializes EpValeur and MesureVariable to XML and reads them back under a culture that uses a
 * decimal comma.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using ep_tbt;
using ep_tbt.Registre;
using Xunit;

namespace EpMonitor.Tests
{
    public class ValeurTests
    {
        static EpValeur V(string unite, RegistreEp.type_param t = RegistreEp.type_param.ENTIER_16, string nom = "x")
        {
            // Builds a value with raw value 0 and a 16-bit type by default.
            return new EpValeur(nom, unite, t, 0u);
        }

        static ParamValeur P(string n, string v)
        {
            return new ParamValeur { Nom = n, Valeur = v };
        }

        // paramètres posés avant l'unité, comme dans un fichier de configuration
        static EpValeur AvecParam(string unite, params ParamValeur[] p)
        {
            EpValeur e = new EpValeur();
            e.tab_param = p;
            e.Unite = unite;
            return e;
        }

        [Fact]
        public void EpValeur_convertit_selon_la_famille_de_son_unite()
        {
            EpValeur e = V("inc");
            e.ValeurDouble = -1;
            // A negative value is stored as the 32-bit two's complement (0xFFFFFFFF), even though
            // the type is 16-bit.
            Assert.Equal(0xFFFFFFFFu, e.Valeur);

            e = V("%", RegistreEp.type_param.ENTIER_8);
            e.ValeurDecimal = 50;
            // 50 % on 8 bits gives 128; a 16-bit 100 % gives 65535 further down.
            Assert.Equal(128u, e.Valeur);

            e = V("°");
            e.Valeur = 255;
            Assert.Equal(180.0, e.ValeurDouble, 6);

            e = V("tr/mn");
            e.ValeurDouble = 3000;
            Assert.Equal(10u, e.Valeur);

            e = V("Nm");
            e.ValeurDouble = 1;
            // 1 Nm and 0.43633 on " W" both give the raw value 227.
            Assert.Equal(227u, e.Valeur);

            e = V(" W");
            e.ValeurDouble = 0.43633;
            Assert.Equal(227u, e.Valeur);

            e = V("Wh", RegistreEp.type_param.ENTIER_32);
            e.Valeur = 816480;
            Assert.Equal(0.43633, e.ValeurDouble, 6);

            e = V("ms", RegistreEp.type_param.ENTIER_32);
            e.Valeur = 1500;
            Assert.Equal(1.5m, e.ValeurDecimal);

            e = V("s");
            e.ValeurDouble = 10;
            Assert.Equal(833u, e.Valeur);

            e = V("Hz");
            // With a raw value of 0, Hz reads 0.
            Assert.Equal(0.0, e.ValeurDouble);

            e = V("Nm/(tr/mn)");
            e.Valeur = 12;
            Assert.Equal(10.0, e.ValeurDouble, 6);

            e = V("°C");
            e.Valeur = 21;
            // °C with no parameter is not scaled: a raw 21 reads 21.
            Assert.Equal(21.0, e.ValeurDouble);
        }

        [Fact]
        public void Les_parametres_de_l_EpValeur_reglent_sa_conversion()
        {
            EpValeur e = V("°C");
            e.tab_param = new[] { P("Gain", "0.5") };
            e.Valeur = 10;
            // The Gain parameter multiplies the raw value, 10 × 0.5 = 5, and LitParamCalcul
            // returns the same 0.5.
            Assert.Equal(5.0, e.ValeurDouble);
            decimal g = 0;
            Assert.True(e.LitParamCalcul("Gain", ref g));
            Assert.Equal(0.5m, g);

            e = V("v");
            e.tab_param = new[] { P("Gain", "0.1") };
            e.ValeurDouble = 12;
            // Writing divides by the gain, 12 / 0.1 = 120, and the unit "v" is stored as "V".
            Assert.Equal(120u, e.Valeur);
            Assert.Equal("V", e.Unite);

            e = AvecParam("tr/mn", P("codeur", "1000"), P("Tev", "1"));
            e.Valeur = 100;
            // With codeur 1000 and Tev 1, a raw 100 reads 300.
            Assert.Equal(300.0, e.ValeurDouble, 6);

            e = V(" W");
            // SetParamCalcul returns true when the unit knows the parameter; with modePRF 2, a raw
            // 2268 reads about 2.18165.
            Assert.True(e.SetParamCalcul("modePRF", 2));
            e.Valeur = 2268;
            Assert.Equal(2.18165, e.ValeurDouble, 5);
        }

        [Fact]
        public void Chaque_conversion_ecrit_la_valeur_qu_elle_relit()
        {
            EpValeur e = V("Wh", RegistreEp.type_param.ENTIER_32);
            e.ValeurDouble = 0.43633;
            // Writing 0.43633 Wh gives back the raw 816480 that the earlier test reads.
            Assert.Equal(816480u, e.Valeur);

            e = V("%", RegistreEp.type_param.ENTIER_16);
            e.ValeurDecimal = 100;
            Assert.Equal(65535u, e.Valeur);

            e = V("Hz", RegistreEp.type_param.ENTIER_8);
            e.ValeurDouble = 50;
            Assert.Equal(200u, e.Valeur);
            // On 8 bits, 50 Hz is stored as 200 and reads back as 50 when rounded to whole
            // numbers.
            Assert.Equal(50.0, e.ValeurDouble, 0);

            e = V("Nm");
            Assert.True(e.SetParamCalcul("Div", 2));
            e.ValeurDouble = 1;
            // With Div 2, writing 1 reads back 1 to two decimals.
            Assert.Equal(1.0, e.ValeurDouble, 2);

            e = V("ts/s²", RegistreEp.type_param.ENTIER_32);
            e.ValeurDouble = -500;
            // A negative value written to a 32-bit "ts/s²" value reads back exactly.
            Assert.Equal(-500.0, e.ValeurDouble);

            e = V("ms", RegistreEp.type_param.ENTIER_32);
            e.ValeurDecimal = 1.001m;
            Assert.Equal(1001u, e.Valeur);

            e = AvecParam("%/tr/s²", P("codeur", "1000"), P("Tev", "10"));
            e.Valeur = 100;
            // With codeur 1000 and Tev 10, a raw 100 reads 9.
            Assert.Equal(9.0, e.ValeurDouble, 6);

            e = V(" °");
            Assert.True(e.SetParamCalcul("PERIODE", 400));
            e.Valeur = 50;
            // With PERIODE 400, a raw 50 reads 100°.
            Assert.Equal(100.0, e.ValeurDouble);
        }

        static T Relit<T>(T o)
        {
            // Round-trips through an XML string with the same serializer; the current thread
            // culture is in effect during both steps.
            XmlSerializer s = new XmlSerializer(typeof(T));
            StringWriter w = new StringWriter();
            s.Serialize(w, o);
            return (T)s.Deserialize(new StringReader(w.ToString()));
        }

        [Fact]
        public void Une_valeur_ecrite_en_XML_se_relit_sous_une_culture_a_virgule()
        {
            CultureInfo avant = Thread.CurrentThread.CurrentCulture;
            // fr-FR uses a decimal comma. The gain "10.5" written with a point must still read
            // back as 10.5, and ValFloat must parse with the invariant culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                EpValeur e = new EpValeur();
                e.Unite = "V";
                e.Gain = "10.5";
                e.Valeur = 100;
                EpValeur r = Relit(e);
                Assert.Equal(100u, r.Valeur);
                Assert.Equal(10.5, r.gain);
                Assert.Equal(e.ValeurDouble, r.ValeurDouble, 6);
                Assert.Equal(e.ValeurDouble, double.Parse(r.ValFloat, CultureInfo.InvariantCulture), 6);

                MesureVariable m = new MesureVariable { Gain = "0.5" };
                m.Unite = "A";
                // A MesureVariable with Gain 0.5 and unit A must give the same value for raw 2047
                // after the round trip.
                Assert.Equal(m.LitValeurDouble(2047), Relit(m).LitValeurDouble(2047), 6);
            }
            finally
            {
                // Restored in finally so that later tests on this thread do not run under fr-FR.
                Thread.CurrentThread.CurrentCulture = avant;
            }
        }
    }
}
