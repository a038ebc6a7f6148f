/*
 * Tests of the Zep230 register layer on the module that ModuleTests.Charge builds. The tests check
 * the commands that read, write and update requests put into queue_cmd, and how replies are parsed
 * into the register list. Further tests cover the module-dependent fault rule, saving and
 * reloading marked registers, swapping the register list from XML, and a computed variable. Queue
 * drains the command queue, so each check sees only the commands queued since the previous drain.
 */
using System.IO;
using ep_tbt;
using ep_tbt.Registre;
using Xunit;

namespace EpMonitor.Tests
{
    public class RegistreTests
    {
        static Zep230 Charge()
        {
            Zep230 zep = ModuleTests.Charge();
            // Every test in this class starts from this module with RegistreAccess turned on.
            zep.RegistreAccess = true;
            return zep;
        }

        static string[] Queue(Zep230 zep)
        {
            // NbCmd is read once to size the array; each pass reads the top command and removes
            // it, so the queue is empty afterwards.
            string[] t = new string[zep.queue_cmd.NbCmd];
            for (int i = 0; i < t.Length; i++)
            {
                t[i] = zep.queue_cmd.CmdEp.Cmd;
                zep.queue_cmd.EffaceTop();
            }
            return t;
        }

        [Fact]
        public void Chaque_sorte_de_registre_construit_sa_commande()
        {
            Zep230 zep = Charge();
            zep.ReadRegistre();
            // One command per register, in list order: two fpga reads, a table read "rt a" and a
            // read "rmb 12".
            Assert.Equal(new[] { "fpga readB 10 2", "fpga readB 08", "rt a", "rmb 12" }, Queue(zep));

            zep.WriteRegistres();
            // Only the writable register "consigne" is written: value 5 as a four-digit hex word
            // followed by a space.
            Assert.Equal(new[] { "fpga writeW 20 0005 " }, Queue(zep));

            // Update queues nothing while values are unchanged; once consigne becomes 9, it queues
            // one write with "0009".
            zep.UpdateRegistre();
            Assert.Empty(Queue(zep));
            zep.ListRegistre.SetParam("consigne", 9);
            zep.UpdateRegistre();
            Assert.Equal(new[] { "fpga writeW 20 0009 " }, Queue(zep));
        }

        /// <summary>
        /// Simulates one complete exchange: queue the read, send it, then give the same raw reply
        /// first to the command and then to the receiver, in that order.
        /// </summary>
        static void Repond(Zep230 zep, string registre, string reponse)
        {
            zep.ReadRegistre(registre);
            zep.SendCmd();
            zep.queue_cmd.CmdEp.TraiteResult(reponse);
            zep.TraiteRecep(reponse);
        }

        [Fact]
        public void Reponse_d_un_tableau_et_commande_en_erreur()
        {
            Zep230 zep = Charge();
            // The reply echoes the command followed by two hex words, stored as 0x10 and 0x20;
            // ">>->" ends the reply.
            Repond(zep, "mesures", "rt a 0010 0020\r\n>>->");
            Assert.Equal(new uint[] { 0x10, 0x20 }, zep.ListRegistre.LitTabParam("mesures"));

            zep.AjouteCmd("ver", CommandeEP.Type_c.REQUETE);
            zep.queue_cmd.CmdEp.TraiteResult("Erreur cmd\r\n");
            Assert.True(zep.queue_cmd.CmdEp.IsError);
            zep.TraiteRecep("Erreur cmd\r\n");
            // A reply marked as an error sets IsError, and after TraiteRecep the command is still
            // in the queue.
            Assert.Equal(1, zep.queue_cmd.NbCmd);
        }

        [Fact]
        public void RegistrePont_garde_son_identifiant_et_sa_table()
        {
            RegistrePont r = (RegistrePont)Charge().ListRegistre.LitRegistre("mesures");
            // Setting Ident to itself through the setter must keep ReadEp producing "rt a".
            r.Ident = r.Ident;
            Assert.Equal("rt a", r.ReadEp());

            r = new RegistrePont("p", "rt", 'b', "inc", RegistreEp.type_param.ENTIER_16, RegistreEp.access.Read);
            // A newly built bridge register has no table yet, so LitTabValeur(0, 0) returns null.
            Assert.Null(r.LitTabValeur(0, 0));
        }

        [Fact]
        public void Reponses_d_un_registre_fpga_All_et_du_variateur()
        {
            Zep230 zep = Charge();
            // An fpga byte reply "5a" gives 0x5a, and the word "01f4" gives 500; a reply that is
            // not hex resets the value to 0.
            Repond(zep, "rc", "fpga 08 5a\r\n>>->");
            Assert.Equal(0x5au, zep.ListRegistre.LitParam("rc"));

            Repond(zep, "vitesse", "rmb 12 01f4\r\n>>->");
            Assert.Equal(0x1f4u, zep.ListRegistre.LitParam("vitesse"));
            Repond(zep, "vitesse", "rmb 12 erreur!\r\n>>->");
            Assert.Equal(0u, zep.ListRegistre.LitParam("vitesse"));
        }

        [Fact]
        public void IsDefaut_suit_la_regle_du_module()
        {
            Zep230 zep = Charge();
            // Under the default module name, def_fpga 0x41 is a fault. Under EP200 it is not, but
            // def_pont 1 is. Under EM300 neither flag counts, even with both set.
            zep.ListRegistre.SetParam("etat", "def_fpga", 0x41);
            Assert.True(zep.IsDefaut);
            zep.module.Nom = "EP200";
            Assert.False(zep.IsDefaut);
            zep.ListRegistre.SetParam("etat", "def_pont", 1);
            Assert.True(zep.IsDefaut);
            zep.module.Nom = "EM300";
            Assert.False(zep.IsDefaut);
        }

        [Fact]
        public void SauveRegistre_puis_LoadRegistre_remet_les_valeurs_marquees()
        {
            Zep230 zep = Charge();
            // A unique name keeps the .cnf file in the EpMonitor user data folder separate from
            // other runs.
            zep.module.Nom = "test-sauve-" + System.Guid.NewGuid().ToString("N");
            // LoadRegistre restores only registers marked with SetSauve, so "mesures" is marked
            // before saving.
            zep.ListRegistre.SetSauve("mesures", true);
            zep.ListRegistre.SetTabParam("mesures", new uint[] { 3, 4 });
            zep.module.SauveRegistre();
            string f = new ApplicationPathUser("EpMonitor").PathData + zep.module.Nom + ".cnf";
            Assert.True(File.Exists(f));

            zep.ListRegistre.SetTabParam("mesures", new uint[] { 0, 0 });
            zep.module.LoadRegistre();
            // The file is deleted before the assert, so it is removed even when the assert fails.
            File.Delete(f);
            Assert.Equal(new uint[] { 3, 4 }, zep.ListRegistre.LitTabParam("mesures"));
        }

        [Fact]
        public void AddListRegistre_remplace_la_liste_et_RemoveListRegistre_la_retire()
        {
            Zep230 zep = Charge();
            string f = Donnees.NouveauDossier() + "reg.xml";
            File.WriteAllText(f, "<ListRegistre><RegistreEp><Nom>ajout</Nom><Access>Read</Access>"
                + "<EpValeur><Nom>ajout</Nom><Type>ENTIER_16</Type><Unite>inc</Unite></EpValeur></RegistreEp></ListRegistre>");
            // The list is replaced, not extended, so "etat" disappears. Adding the same file twice
            // followed by a single remove still brings back the original list.
            zep.module.AddListRegistre(f);
            Assert.NotNull(zep.ListRegistre.LitRegistre("ajout"));
            Assert.Null(zep.ListRegistre.LitRegistre("etat"));
            zep.module.AddListRegistre(f);
            zep.module.RemoveListRegistre();
            Assert.Null(zep.ListRegistre.LitRegistre("ajout"));
            Assert.NotNull(zep.ListRegistre.LitRegistre("etat"));
        }

        [Fact]
        public void CalculMesureVar_multiplie_les_operandes_du_tableau()
        {
            Zep230 zep = Charge();
            zep.ListRegistre.SetTabParam("mesures", new uint[] { 16, 32 });
            // Variable P multiplies the two table entries: 16 × 32 = 512; with operator "+" the
            // result is 16 + 32 = 48.
            Assert.Equal(512.0, zep.module.CalculMesureVar(zep.module.RechercheVar("P")), 6);
            zep.module.RechercheVar("P").CalVar.Operator = "+";
            Assert.Equal(48.0, zep.module.CalculMesureVar(zep.module.RechercheVar("P")), 6);
        }
    }
}
