/*
 * Keeps a list of CdcModule objects in step with the USB serial ports that Windows reports through
 * WMI. ArriveUsb reads every Win32_SerialPort, takes the vendor and product ids out of its
 * PNPDeviceID with LitId, and adds a module through AjouteModule for each matching port not yet
 * held. It then passes the matching port names to EnleveModule, which disposes and drops every
 * module whose port is no longer listed. The port name is the key: Exist, GetModule and Enleve all
 * search by CdcModule.Port. Dispose disposes every module and empties the list.
 */
using System;
using System.Collections;
using System.Management; 

namespace ep_monitor.com_usb
{
    public class ListModuleEp : IDisposable
    {
        /// <summary>
        /// Holds only CdcModule objects, with at most one per port name because AjouteModule checks
        /// Exist before adding.
        /// </summary>
        private ArrayList a_module;
        /// <summary>
        /// A port is kept only when its vendor id equals _vid and its product id is one of these
        /// values.
        /// </summary>
        private uint[] _pid= {0x220,0x5130,0x5210,0x5230,0x5300,0x5301,0x5320,0x6130,0x6230,0x6210,0x1551,0x1552
                                };
        private uint _vid= 0x169c;

        public ListModuleEp()
        {
            this.a_module=new ArrayList();
        }
        public void Dispose()
        {
            foreach (com_usb.CdcModule elem in a_module)
            {
                elem.Dispose();
            }
            this.a_module.Clear();
        }
        /// <summary>
        /// Met à jour la liste des modules à partir des ports série USB présents (WMI) : un module
        /// par port du vendeur _vid dont le produit est dans _pid, et les ports disparus sont retirés.
        /// </summary>
        public void ArriveUsb()
        {
            ArrayList l_port = new ArrayList();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_SerialPort");
            foreach (ManagementBaseObject mo in searcher.Get())
            {
                string port = mo["DeviceID"] as string;
                // A missing PNPDeviceID becomes an empty string, so both ids read as 0 and the
                // port is skipped. Upper case lets the keys "VID_" and "PID_" match whatever case
                // the id string uses.
                string pnp = (mo["PNPDeviceID"] as string ?? "").ToUpper();
                uint pid = LitId(pnp, "PID_");
                if (LitId(pnp, "VID_") == _vid && Array.IndexOf(_pid, pid) >= 0)
                {
                    AjouteModule(pid, port);
                    l_port.Add(port);
                }
            }
            // Passes only the ports matched in this pass, so if none match, every module is
            // disposed and removed.
            EnleveModule((string[])l_port.ToArray(typeof(string)));
        }
        // lit l'identifiant hexadécimal qui suit la clé ("VID_169C"), 0 s'il n'y en a pas
        private static uint LitId(string pnp, string cle)
        {
            int i = pnp.IndexOf(cle);
            uint id = 0;
            // Four characters must follow the key. For example, "USB\VID_169C&PID_5130" gives
            // "5130" after "PID_", which parses as hex 0x5130. A shorter string leaves the id at
            // 0.
            if (i >= 0 && pnp.Length >= i + cle.Length + 4)
            {
                // If the text is not valid hex, TryParse sets id to 0, which matches neither _vid
                // nor any _pid entry.
                uint.TryParse(pnp.Substring(i + cle.Length, 4), System.Globalization.NumberStyles.HexNumber, null, out id);
            }
            return id;
        }
        public void AjouteModule(uint p, string n_p)
        {
            if (!Exist(n_p))
                a_module.Add(new CdcModule(p, n_p));
        }
        public void EnleveModule(string[] tab_p)
        {
            //enleve si non present dans la nouvelle liste
            bool trouve;
            ArrayList l_supprime=new ArrayList();
			
			//Teste chaque port ouvert
            foreach (string str in this.TabPort)
            {
                trouve=false;
                foreach (string str_tmp in tab_p)
                {
                    if (str == str_tmp)
                    {
                        trouve=true;
                        break;
                    }
                }
                if (!trouve) l_supprime.Add(str);
            }
            foreach (string str in l_supprime)
            {
                Enleve(str);
            }
        }

        public bool Exist(string p)
        {
            foreach (com_usb.CdcModule elem in a_module)
            {
                if (elem.Port == p) return true;
            }
            return false;
        }
        /// <summary>
        /// The module is disposed before it is removed from the list, and a port with no module is
        /// ignored.
        /// </summary>
        private void Enleve(string p)
        {
            com_usb.CdcModule module = this.GetModule(p);
            if (module != null)
            {
                module.Dispose();
                a_module.Remove(module);
            }
        }
        private com_usb.CdcModule GetModule(string p) 
        {
            foreach (com_usb.CdcModule elem in a_module)
            {
                if (elem.Port==p)return elem;
            }
            return null;
        }
        private string[] TabPort
        {
            get
            {
                string[] tmp=new string[a_module.Count];
                for (int i=0; i < a_module.Count; i++)
                {
                    tmp[i]=((com_usb.CdcModule)a_module[i]).Port;
                }
                return tmp;
            }
        }

        /// <summary>
        /// Returns one state per module, in the order the modules were added.
        /// </summary>
        public ep_monitor.com_usb.EtatCom[] Tab_etat
        {
            get
            {
                ArrayList la2 = new ArrayList();
                foreach (CdcModule md in this.a_module)
                    la2.Add(md.etat);
                EtatCom[] tm2 = new EtatCom[la2.Count];
                la2.CopyTo(tm2);
                return tm2;
            }
        }
    }
}
