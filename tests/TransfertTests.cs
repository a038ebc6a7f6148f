/*
 * Tests of three transfer commands. DownloadRam builds its request and reassembles frames arriving
 * in one or several blocks. ProgramFpga turns progress text into a percentage. ProgramCible loads
 * a binary file and serves it in blocks.
 */
using System.IO;
using System.Text;
using ep_tbt;
using Xunit;

namespace EpMonitor.Tests
{
    public class TransfertTests
    {
        [Fact]
        public void DownloadRam_demande_puis_recoit_ses_trames()
        {
            DownloadRam d = new DownloadRam(0x2000, 4);
            // The address and the length are each written as eight hex digits, and the line ends
            // with a carriage return.
            Assert.Equal("download 00002000 00000004\r", d.Send());
            // ReceiveTrame returns true while data is still expected, including before any data
            // arrives.
            Assert.True(d.ReceiveTrame());

            // The 'x' before the marker and the 0xEE after the frame are not stored; only A1 A2
            // are kept, and the state stays WAIT_DATA until all four requested bytes arrive.
            d.SetData(new byte[] { (byte)'x', (byte)'.', 3, 0xA1, 0xA2, 0xEE });
            Assert.True(d.ReceiveTrame());
            Assert.Equal(CommandeEP.Etat.WAIT_DATA, d.etat);
            d.SetData(new byte[] { (byte)'.', 9, 0xB1, 0xB2 });
            Assert.False(d.ReceiveTrame());
            Assert.Equal(CommandeEP.Etat.Ok, d.etat);
            Assert.Equal(new byte[] { 0xA1, 0xA2, 0xB1, 0xB2 }, d.tab_byte);

            // deux trames dans le même bloc reçu
            d = new DownloadRam(0x2000, 4);
            d.SetData(new byte[] { (byte)'.', 3, 0xA1, 0xA2, (byte)'.', 3, 0xB1, 0xB2 });
            // Both frames in one block fill the four bytes in a single call, which returns false.
            Assert.False(d.ReceiveTrame());
            Assert.Equal(new byte[] { 0xA1, 0xA2, 0xB1, 0xB2 }, d.tab_byte);
        }

        [Fact]
        public void ProgramFpga_compte_un_kilo_octet_par_point()
        {
            ProgramFpga p = new ProgramFpga(4096, "fpga prog");
            // With 4096 bytes there are four kilobytes; three dots count 3 × 1024 bytes, so the
            // percentage is 75.
            p.Progess("...");
            p.Progess("ok");
            Assert.Equal(75, p.Pourcent);
        }

        [Fact]
        public void ProgramCible_charge_un_binaire_et_le_sert_par_blocs()
        {
            string f = Donnees.NouveauDossier() + "arm.bin";
            File.WriteAllBytes(f, new byte[] { 1, 2, 3, 4, 5 });
            ProgramCible p = new ProgramCible();
            Assert.False(p.Loadbin(f + ".absent"));
            Assert.True(p.Loadbin(f));
            // Five bytes in blocks of two make 3 blocks; reading 2 bytes at offset 2 gives 3, 4,
            // and the read at offset 4 is pinned to return 0.
            Assert.Equal(3, p.NbBloc(2));
            byte[] b = new byte[2];
            Assert.Equal(2, p.Read(ref b, 2, 2));
            Assert.Equal(new byte[] { 3, 4 }, b);
            Assert.Equal(0, p.Read(ref b, 4, 2));
            byte[] n = null;
            // Passing a null array makes Read allocate one, here holding bytes 1, 2, 3.
            Assert.Equal(3, p.Read(ref n, 0, 3));
            Assert.Equal(new byte[] { 1, 2, 3 }, n);
            Assert.Equal("0102030405", p.ToString());
            // Loading a missing file returns false even after an earlier successful load.
            Assert.False(p.Loadbin(f + ".absent"));
        }
    }
}
