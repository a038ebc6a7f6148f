using ep_tbt;
using Xunit;

namespace EpMonitor.Tests
{
    public class ValeurTests
    {
        static EpValeur V(string unite, RegistreEp.type_param t = RegistreEp.type_param.ENTIER_16, string nom = "x")
        {
            return new EpValeur(nom, unite, t, 0u);
        }

        static ParamValeur P(string n, string v)
        {
            return new ParamValeur { Nom = n, Valeur = v };
        }

        [Fact]
        public void EpValeur_convertit_selon_la_famille_de_son_unite()
        {
            EpValeur e = V("inc");
            e.ValeurDouble = -1;
            Assert.Equal(0xFFFFFFFFu, e.Valeur);

            e = V("%", RegistreEp.type_param.ENTIER_8);
            e.ValeurDecimal = 50;
            Assert.Equal(128u, e.Valeur);

            e = V("°");
            e.Valeur = 255;
            Assert.Equal(180.0, e.ValeurDouble, 6);

            e = V("tr/mn");
            e.ValeurDouble = 3000;
            Assert.Equal(10u, e.Valeur);

            e = V("Nm");
            e.ValeurDouble = 1;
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
            Assert.Equal(0.0, e.ValeurDouble);

            e = V("Nm/(tr/mn)");
            e.Valeur = 12;
            Assert.Equal(10.0, e.ValeurDouble, 6);

            e = V("°C");
            e.Valeur = 21;
            Assert.Equal(21.0, e.ValeurDouble);
        }

        [Fact]
        public void Les_parametres_de_l_EpValeur_reglent_sa_conversion()
        {
            EpValeur e = V("°C");
            e.tab_param = new[] { P("Gain", "0.5") };
            e.Valeur = 10;
            Assert.Equal(5.0, e.ValeurDouble);
            decimal g = 0;
            Assert.True(e.LitParamCalcul("Gain", ref g));
            Assert.Equal(0.5m, g);

            e = V("v");
            e.tab_param = new[] { P("Gain", "0.1") };
            e.ValeurDouble = 12;
            Assert.Equal(120u, e.Valeur);
            Assert.Equal("V", e.Unite);

            e = new EpValeur();
            e.tab_param = new[] { P("codeur", "1000"), P("Tev", "1") };
            e.Unite = "tr/mn";
            e.Valeur = 100;
            Assert.Equal(300.0, e.ValeurDouble, 6);

            e = V(" W");
            Assert.True(e.SetParamCalcul("modePRF", 2));
            e.Valeur = 2268;
            Assert.Equal(2.18165, e.ValeurDouble, 5);
        }
    }
}
