using System.Xml.Serialization;

namespace ep_tbt.Registre
{
    /// <summary>
    /// Valeurs sauvegardées d'un registre : son nom et ses valeurs.
    /// </summary>
    public class SauveRegistreEp
    {
        public SauveRegistreEp()
        {
            Nom = "";
            tab_val = new uint[0];
        }
        public SauveRegistreEp(RegistreEp r)
        {
            Nom = r.Nom;
            tab_val = r.TabValeur;
        }
        [XmlElement("Nom")]
        public string Nom;
        [XmlElement("Valeur")]
        public uint[] tab_val;
    }
}
