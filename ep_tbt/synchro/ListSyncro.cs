using System.Collections;
using System.Xml.Serialization;

namespace ep_tbt.synchro
{
    /// <summary>
    /// Registre de synchro du module de commande : son nom et son rang.
    /// </summary>
    public class RegistreSynchro
    {
        public RegistreSynchro()
        {
            _nom = "";
            _rang = 0;
        }
        [XmlElement("Nom")]
        public string Nom { get { return _nom; } set { _nom = value; } }
        [XmlElement("Rang")]
        public uint Rang { get { return _rang; } set { _rang = value; } }

        private string _nom;
        private uint _rang;
    }

    /// <summary>
    /// Liste des registres synchro (élément ListSynchro du module).
    /// </summary>
    public class ListSyncro
    {
        ArrayList a_synchro;

        public ListSyncro()
        {
            a_synchro = new ArrayList();
        }
        /// <summary>
        /// Returns 0 for an unknown name, like the other Lit* lookups.
        /// </summary>
        public uint LitRang(string n)
        {
            foreach (RegistreSynchro rs in a_synchro)
            {
                if (rs.Nom == n)
                    return rs.Rang;
            }
            return 0;
        }
        [XmlElement("Synchro")]
        public RegistreSynchro[] tab_synchro
        {
            get { RegistreSynchro[] l = new RegistreSynchro[a_synchro.Count]; a_synchro.CopyTo(l); return l; }
            set
            {
                if (value != null)
                {
                    a_synchro.Clear();
                    foreach (RegistreSynchro rs in value)
                        a_synchro.Add(rs);
                }
            }
        }
    }
}
