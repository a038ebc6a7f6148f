/*
 * Linux tests of USB handling against a fake sysfs tree whose root comes from the EPMONITOR_SYSFS
 * environment variable. UsbDetect must raise EventArrived when a device is added and stop once
 * disposed. ListModuleEp tracks tty ports of recognised modules as devices appear and disappear.
 * GestionHelp must find a PDF in the doc folder next to the executable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ep_monitor.com_usb;
using ep_tbt;
using Xunit;

namespace EpMonitor.Tests
{
    public class UsbAideTests
    {
        // un dossier sysfs de test : un périphérique USB et le tty qu'il porte
        static string Sysfs()
        {
            string r = Donnees.NouveauDossier();
            // Set before UsbDetect or ListModuleEp is created, so they scan this folder instead of
            // the system tree.
            Environment.SetEnvironmentVariable("EPMONITOR_SYSFS", r);
            return r;
        }

        static void AjouteUsb(string r, string nom, string vid, string pid, string tty)
        {
            // Builds a device folder with an interface subfolder "nom:1.0" and newline-ended
            // idVendor/idProduct files, then links the tty's device entry to that interface with
            // the ln command.
            string d = r + "bus/usb/devices/" + nom;
            Directory.CreateDirectory(d + "/" + nom + ":1.0");
            File.WriteAllText(d + "/idVendor", vid + "\n");
            File.WriteAllText(d + "/idProduct", pid + "\n");
            Directory.CreateDirectory(r + "class/tty/" + tty);
            Process.Start("ln", "-s " + d + "/" + nom + ":1.0 " + r + "class/tty/" + tty + "/device").WaitForExit();
        }

        [Fact]
        public void UsbDetect_signale_un_changement_de_peripherique()
        {
            string r = Sysfs();
            Directory.CreateDirectory(r + "bus/usb/devices");
            UsbDetect u = new UsbDetect();
            ManualResetEvent arrive = new ManualResetEvent(false);
            u.EventArrived += (s, e) => arrive.Set();
            u.Start();
            AjouteUsb(r, "1-1", "169c", "5130", "ttyACM0");
            // Waits up to five seconds for the event caused by adding the device.
            Assert.True(arrive.WaitOne(5000));
            u.Dispose();
            arrive.Reset();
            Directory.Delete(r + "bus/usb/devices/1-1", true);
            // After Dispose, removing the device must raise no event within 2.5 seconds.
            Assert.False(arrive.WaitOne(2500));
        }

        [Fact]
        public void ArriveUsb_suit_les_ports_des_modules_EP()
        {
            string r = Sysfs();
            AjouteUsb(r, "1-1", "169c", "5130", "ttyACM0");
            AjouteUsb(r, "1-2", "0403", "6001", "ttyUSB0");
            Directory.CreateDirectory(r + "class/tty/ttyS0");
            using (ListModuleEp l = new ListModuleEp())
            {
                l.ArriveUsb();
                l.ArriveUsb();
                // Only ttyACM0 (169c:5130) is kept; ttyUSB0 and the unlinked ttyS0 are ignored,
                // and the second ArriveUsb does not add a duplicate.
                Assert.Equal(new[] { EtatCom.Erreur }, l.Tab_etat);
                Assert.True(l.Exist("/dev/ttyACM0"));

                Directory.Delete(r + "class/tty/ttyACM0", true);
                l.ArriveUsb();
                // Once the tty entry is gone, the next scan drops its port.
                Assert.Empty(l.Tab_etat);
            }
        }

        [Fact]
        public void GestionHelp_trouve_le_document_pdf_a_cote_du_programme()
        {
            string doc = Path.Combine(Application.StartupPath, "doc");
            Directory.CreateDirectory(doc);
            File.WriteAllText(Path.Combine(doc, "aide-test.pdf"), "%PDF");
            GestionHelp h = new GestionHelp();
            // Exist takes the name without ".pdf"; OpenHelp on a missing document must return
            // without throwing.
            Assert.True(h.Exist("aide-test"));
            Assert.False(h.Exist("absent"));
            h.OpenHelp("absent");
        }
    }
}
