/*
 * Holds one named parameter as a pair of strings for XML, both empty by default; conversions
 * receive arrays of these through SetParamCalcul.
 */
using System.Xml.Serialization;

namespace ep_tbt
{
    [XmlType(TypeName = "ParamValeur")]
    public class ParamValeur
    {
        public ParamValeur()
        {
            _nom = "";
            _valeur = "";
        }
        [XmlElement("Nom")]
        public string Nom { get { return _nom; } set { _nom = value; } }
        [XmlElement("Valeur")]
        public string Valeur { get { return _valeur; } set { _valeur = value; } }

        private string _nom;
        private string _valeur;
    }
}
