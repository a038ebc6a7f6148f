/*
 * Checks that Zep230 loads the EPS130 configuration from the test data folder, and follows one
 * register through the read cycle: queue the command, send it, parse the reply and update the
 * values. Charge is shared with the profile tests, which add registers to the module it returns.
 */
using System.Collections.Generic;
using ep_tbt;
using Xunit;

namespace EpMonitor.Tests
{
    public class ModuleTests
    {
        internal static Zep230 Charge()
        {
            Zep230 zep = new Zep230();
            zep.LoadConf(Donnees.Dossier, "EPS130");
            return zep;
        }

        [Fact]
        public void LoadConf_lit_les_registres_de_chaque_sorte_et_le_rang_synchro()
        {
            Zep230 zep = Charge();
            Module m = zep.module;
            Assert.Equal("EPS130", m.Nom);
            // Each of these register names is loaded as a different register class.
            Assert.IsType<RegistreEp>(m.ListRegistre.LitRegistre("version"));
            Assert.IsType<RegistreFpga>(m.ListRegistre.LitRegistre("etat"));
            Assert.IsType<RegistrePont>(m.ListRegistre.LitRegistre("mesures"));
            Assert.IsType<RegistreVariateur>(m.ListRegistre.LitRegistre("vitesse"));
            Assert.Equal(5u, m.ListRegistre.LitValeurParam("consigne"));
            Assert.Equal(2, m.ListRegistre.LitRegistre("mesures").NbValeur);
            Assert.Equal(3u, m.RangSynchro("sync_pont"));
            // An unknown synchro name gives rank 0.
            Assert.Equal(0u, m.RangSynchro("inconnu"));
            Assert.Equal("A", m.l_acq.LitUnite("I1"));
            Assert.NotNull(m.RechercheMode("A"));
        }

        [Fact]
        public void LoadConf_sans_fichier_laisse_le_module_vide()
        {
            Zep230 zep = new Zep230();
            // A new empty folder holds no configuration, so the module stays unloaded with no
            // registers.
            zep.LoadConf(Donnees.NouveauDossier(), "EPS130");
            Assert.False(zep.module.IsLoad);
            Assert.Empty(zep.ListRegistre.tab_param);
        }

        [Fact]
        public void Lecture_d_un_registre_puis_reponse_met_a_jour_la_valeur_et_libere_la_queue()
        {
            Zep230 zep = Charge();
            int envois = 0;
            zep.OnSendCmd += (s, e) => envois++;
            zep.RegistreAccess = true;
            // Reading the same register twice keeps a single queued command, yet OnSendCmd is
            // still raised for each request.
            zep.ReadRegistre("etat");
            zep.ReadRegistre("etat");
            Assert.Equal(1, zep.queue_cmd.NbCmd);
            Assert.Equal(2, envois);

            Assert.Equal("fpga readB 10 2\r", zep.SendCmd());
            // The reply is parsed first by the queued command and then by the module. With 01 in
            // the reply, def_fpga becomes 1 and def_pont 0, the queue empties and the module
            // reports no fault.
            zep.queue_cmd.CmdEp.TraiteResult("fpga 10 01 erreur!\r\n>>->");
            zep.TraiteRecep("fpga 10 01 erreur!\r\n>>->");

            Assert.Equal(1u, zep.ListRegistre.LitValeurParam("etat", "def_fpga"));
            Assert.Equal(0u, zep.ListRegistre.LitValeurParam("etat", "def_pont"));
            Assert.True(zep.queue_cmd.IsEmpty);
            Assert.False(zep.IsDefaut);
        }
    }
}
