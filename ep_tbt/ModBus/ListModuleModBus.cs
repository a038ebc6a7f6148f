using System;
using System.Collections;
using System.Xml.Serialization;
namespace ep_tbt.ModBus
{
    public class ListModuleModBus
    {
        public ArrayList a_module;

        public ListModuleModBus()
        {
            a_module = new ArrayList();
        }

        /// <summary>
        /// Charge le module en memoire 
        /// pour être utilisé par l'EP via ModBus
        /// </summary>
        /// <param name="p">répertoire d'application</param>
        public void loadModule(string p)
        {
            // p must end with a path separator because the file name is concatenated directly.
            string s = p + "conf\\me237s.xml";
            if (System.IO.File.Exists(s))
            {
                try
                {
                    // If deserialization throws, the reader is closed all the same.
                    ModbusModule lac;
                    using (System.IO.TextReader reader = new System.IO.StreamReader(s))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ModbusModule));
                        lac = (ModbusModule)serializer.Deserialize(reader);
                    }
                    // Each call adds another module, even if the same one is already loaded.
                    a_module.Add(lac);
                }
                catch (Exception e)
                {
                    // A parse failure is only logged, and nothing is added.
                    Console.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        /// les modules à communiquer
        /// </summary>
        public ModbusModule[] tab_module
        {
            get 
            {
                ModbusModule[] tab_m = new ModbusModule[a_module.Count];
                a_module.CopyTo(tab_m);
                return tab_m;
            }
            set
            {
                if(value!=null)
                {
                    a_module.Clear();
                    foreach(ModbusModule m in value)
                    {
                        a_module.Add(m);
                    }
                }
            }
        }

        /// <summary>
        /// retourne le premier module
        /// </summary>
        public ModbusModule FirstModule
        {
            get
            {
                return a_module.Count > 0 ? a_module[0] as ModbusModule : null;
            }
        }

        /// <summary>
        /// retourne un module en fonction de son nom
        /// </summary>
        /// <param name="n">nom recherché</param>
        /// <returns>module</returns>
        public ModbusModule LitModule(string n)
        {
            // Returns the first module whose name matches, or null if none does.
            foreach(ModbusModule m in a_module)
            {
                if(m.Name==n)
                {
                    return m;
                }
            }
            return null;
        }

        /// <summary>
        /// Null when no module has that name. Otherwise it is whatever the module returns for the
        /// register.
        /// </summary>
        public byte[] ReadRegistre(string n, string n_r)
        {
            foreach(ModbusModule m in a_module)
            {
                if(m.Name==n)
                {
                    return m.ReadRegistre(n_r);
                }
            }
            return null;
        }
    }
}
