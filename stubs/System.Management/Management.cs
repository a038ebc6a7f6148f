// Stand-in for WMI (System.Management) on machines that are not Windows, written from the
// callers in this project (UsbDetect, ListModuleEp). WMI is a Windows host service; here the
// machine's USB devices are read from sysfs: /sys, or the folder named by the environment
// variable EPMONITOR_SYSFS.
//  - ManagementEventWatcher polls <sysfs>/bus/usb/devices at the query's WithinInterval and
//    raises EventArrived when the set of devices changes.
//  - ManagementObjectSearcher lists the serial ports of USB devices (the tty devices under
//    <sysfs>/class/tty whose device is USB) as objects with DeviceID ("/dev/ttyACM0") and
//    PNPDeviceID ("USB\VID_169C&PID_5130\...").
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.Management
{
    public class ConnectionOptions
    {
        public bool EnablePrivileges { get; set; }
    }

    public class ManagementScope
    {
        /// <summary>
        /// The path is ignored and no connection is made, whereas WMI connects to the namespace the
        /// path names.
        /// </summary>
        public ManagementScope(string path)
        {
            Options = new ConnectionOptions();
        }
        public ConnectionOptions Options { get; private set; }
    }

    public class WqlEventQuery
    {
        public string EventClassName { get; set; }
        public TimeSpan WithinInterval { get; set; }
        public string Condition { get; set; }
    }

    public class EventArrivedEventArgs : EventArgs
    {
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher : IDisposable
    {
        readonly TimeSpan _intervalle;
        Timer _timer;
        string _etat;

        public event EventArrivedEventHandler EventArrived;

        /// <summary>
        /// Only the query's WithinInterval is used here, with one second when it is zero or less.
        /// The scope, EventClassName and Condition are ignored, whereas WMI raises only matching
        /// events.
        /// </summary>
        public ManagementEventWatcher(ManagementScope scope, WqlEventQuery query)
        {
            _intervalle = query.WithinInterval > TimeSpan.Zero ? query.WithinInterval : TimeSpan.FromSeconds(1);
        }

        public void Start()
        {
            _etat = Sysfs.EtatUsb();
            _timer = new Timer(Sonde, null, _intervalle, _intervalle);
        }


        void Sonde(object o)
        {
            string etat = Sysfs.EtatUsb();
            if (etat != _etat)
            {
                _etat = etat;
                EventArrivedEventHandler h = EventArrived;
                if (h != null)
                    h(this, new EventArrivedEventArgs());
            }
        }

        public void Dispose()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }
    }

    public class ManagementBaseObject
    {
        readonly Dictionary<string, object> _proprietes = new Dictionary<string, object>();

        public object this[string nom]
        {
            // A property never set reads as null here, whereas WMI throws ManagementException for
            // an unknown property name.
            get { object o; return _proprietes.TryGetValue(nom, out o) ? o : null; }
            set { _proprietes[nom] = value; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
    }

    public class ManagementObjectCollection : IEnumerable
    {
        readonly List<ManagementBaseObject> _objets;

        internal ManagementObjectCollection(List<ManagementBaseObject> objets)
        {
            _objets = objets;
        }
        public IEnumerator GetEnumerator()
        {
            return _objets.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        /// <summary>
        /// The WQL query is ignored: Get returns the same USB serial ports whatever class or filter
        /// it names.
        /// </summary>
        public ManagementObjectSearcher(string query)
        {
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementBaseObject> l = new List<ManagementBaseObject>();
            string dossier = Path.Combine(Sysfs.Racine, "class/tty");
            if (Directory.Exists(dossier))
            {
                foreach (string tty in Directory.GetFileSystemEntries(dossier))
                {
                    string usb = Sysfs.PeriphUsb(Path.Combine(tty, "device"));
                    if (usb == null)
                        continue;
                    ManagementObject mo = new ManagementObject();
                    mo["DeviceID"] = "/dev/" + Path.GetFileName(tty);
                    try
                    {
                        mo["PNPDeviceID"] = "USB\\VID_" + Sysfs.Lit(usb, "idVendor").ToUpper()
                            + "&PID_" + Sysfs.Lit(usb, "idProduct").ToUpper() + "\\" + Path.GetFileName(usb);
                    }
                    catch (IOException)
                    {
                        continue; // device unplugged while it was read
                    }
                    l.Add(mo);
                }
            }
            return new ManagementObjectCollection(l);
        }
    }

    static class Sysfs
    {
        public static string Racine
        {
            get
            {
                string r = Environment.GetEnvironmentVariable("EPMONITOR_SYSFS");
                return string.IsNullOrEmpty(r) ? "/sys" : r;
            }
        }

        public static string Lit(string dossier, string fichier)
        {
            return File.ReadAllText(Path.Combine(dossier, fichier)).Trim();
        }

        // the USB devices present, with their ids, as one text
        public static string EtatUsb()
        {
            string dossier = Path.Combine(Racine, "bus/usb/devices");
            if (!Directory.Exists(dossier))
                return "";
            List<string> l = new List<string>();
            foreach (string d in Directory.GetFileSystemEntries(dossier))
            {
                try
                {
                    string id = File.Exists(Path.Combine(d, "idVendor")) ? Lit(d, "idVendor") + ":" + Lit(d, "idProduct") : "";
                    l.Add(Path.GetFileName(d) + "=" + id);
                }
                catch (IOException)
                {
                    // device unplugged while it was read
                }
            }
            l.Sort(StringComparer.Ordinal);
            return string.Join(";", l);
        }

        // the USB device folder (the one with idVendor) that holds this device, or null
        public static string PeriphUsb(string device)
        {
            string d = CheminReel(device);
            for (int i = 0; d != null && i < 4; i++)
            {
                if (File.Exists(Path.Combine(d, "idVendor")) && File.Exists(Path.Combine(d, "idProduct")))
                    return d;
                DirectoryInfo p = Directory.GetParent(d);
                d = (p == null) ? null : p.FullName;
            }
            return null;
        }

        [DllImport("libc", SetLastError = true)]
        static extern IntPtr realpath(string path, IntPtr resolved);

        [DllImport("libc")]
        static extern void free(IntPtr p);

        static string CheminReel(string chemin)
        {
            IntPtr p = realpath(chemin, IntPtr.Zero);
            if (p == IntPtr.Zero)
                return null;
            string s = Marshal.PtrToStringAnsi(p);
            free(p);
            return s;
        }
    }
}
