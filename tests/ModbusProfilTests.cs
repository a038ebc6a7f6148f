/*
 * Checks Modbus module loading from an XML file under conf/, the read request built for a named
 * register, and the update of register values from reply bytes. It then checks the profile list,
 * which fills EP registers and saves and reloads its points. ModuleProfil gives the profile tests
 * a loaded module with two extra registers to write into.
 */
using System.IO;
using ep_tbt;
using ep_tbt.ModBus;
using ep_tbt.Profil;
using Xunit;

namespace EpMonitor.Tests
{
    public class ModbusProfilTests
    {
        [Fact]
        public void Module_modbus_charge_demande_et_met_a_jour_un_registre()
        {
            string d = Donnees.NouveauDossier();
            Directory.CreateDirectory(d + "conf");
            // The module file sits in conf/ under the folder passed to loadModule. It declares
            // module address 5 and registers at 258 and 260.
            File.WriteAllText(d + "conf/me237s.xml", "<ModBusModule><Name>ME237</Name><Adresse>5</Adresse>"
                + "<ModBusRegistre><Name>tension</Name><Adresse>258</Adresse></ModBusRegistre>"
                + "<ModBusRegistre><Name>courant</Name><Adresse>260</Adresse></ModBusRegistre></ModBusModule>");
            ListModuleModBus l = new ListModuleModBus();
            l.loadModule(d);
            // The request is address 5, function 3, start register 258 as the bytes 1 and 2, then
            // 0 and 2 for the register count. An unknown register name gives null.
            Assert.Equal(new byte[] { 5, 3, 1, 2, 0, 2 }, l.ReadRegistre("ME237", "tension"));
            Assert.Null(l.ReadRegistre("ME237", "absent"));

            ModbusModule m = l.FirstModule;
            // The four bytes stored at register 260 read big-endian as 0x00010203 for courant,
            // while tension at 258 keeps 0.
            m.UpDateRegistre(260, new byte[] { 0x00, 0x01, 0x02, 0x03 });
            Assert.Equal(0x00010203u, m.LitRegistre("courant").Valeur);
            Assert.Equal(0u, m.LitRegistre("tension").Valeur);
        }

        static Module ModuleProfil(string nom)
        {
            Zep230 zep = ModuleTests.Charge();
            zep.module.Nom = nom;
            ListRegistreEp l = zep.ListRegistre;
            // ConfProfil holds three 8-bit values. PointsProfil starts with none, and the test
            // later expects six in it after UpdatePointRegistre.
            l.AJouteParam(new RegistreEp("ConfProfil", "EP", RegistreEp.access.Write, new[] {
                new EpValeur("Type", "inc", RegistreEp.type_param.ENTIER_8, 0u),
                new EpValeur("NbPoint", "inc", RegistreEp.type_param.ENTIER_8, 0u),
                new EpValeur("TeProfil", "inc", RegistreEp.type_param.ENTIER_8, 0u) }));
            l.AJouteParam(new RegistreEp("PointsProfil", "EP", RegistreEp.access.Write, new EpValeur[0]));
            return zep.module;
        }

        [Fact]
        public void Profil_remplit_ses_registres()
        {
            Module m = ModuleProfil("EL310");
            ListPointProfil p = new ListPointProfil();
            p.InitModule(m);
            Assert.Equal("%", p.UniteX);
            p.TypeP = 'T';
            p.tab_point = new[] { new PointProfil { X = 0.5, Y = 20 }, new PointProfil { X = 1, Y = 40 } };
            p.ConfigRegistre(m.ListRegistre);
            p.UpdatePointRegistre(m.ListRegistre);

            // ConfProfil receives the type letter, the point count 2, and 10. PointsProfil holds 0
            // and 2, then each X times ten (0.5 → 5, 1 → 10) followed by its Y.
            Assert.Equal(new uint[] { 'T', 2, 10 }, m.ListRegistre.LitTabParam("ConfProfil"));
            RegistreEp r = m.ListRegistre.LitRegistre("PointsProfil");
            Assert.True(r.IsUpdate);
            Assert.Equal(new uint[] { 0, 2, 5, 20, 10, 40 }, r.TabValeur);
        }

        [Fact]
        public void Profil_sauve_se_recharge_pour_la_meme_cible_seulement()
        {
            string f = Donnees.NouveauDossier() + "profil.xml";
            ListPointProfil p = new ListPointProfil { Cible = "EL320", TypeP = 'V' };
            PointProfil[] t = new PointProfil[40];
            for (int i = 0; i < t.Length; i++) t[i] = new PointProfil { X = i, Y = 2 * i };
            p.tab_point = t;
            // Assigning 40 points keeps only MaxPoint of them. The reload shows 32, the last with
            // Y = 2 × 31 = 62.
            Assert.Equal(ListPointProfil.MaxPoint, p.tab_point.Length);
            p.SaveProfil(f);

            // A profile saved for EL320 is refused by a list that targets EL310, and that list is
            // left with no points.
            ListPointProfil autre = new ListPointProfil { Cible = "EL310" };
            Assert.False(autre.LoadProfil(f));
            Assert.False(autre.IsPoints);

            ListPointProfil meme = new ListPointProfil { Cible = "EL320" };
            Assert.True(meme.LoadProfil(f));
            Assert.Equal(32, meme.tab_point.Length);
            Assert.Equal(62.0, meme.tab_point[31].Y);
            // The reloaded type 'V' profile reports its X unit as tr/mn.
            Assert.Equal("tr/mn", meme.UniteX);
        }
    }
}
