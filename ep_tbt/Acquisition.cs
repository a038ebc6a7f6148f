/*
 * Holds the XML-serializable settings of one acquisition: its name, unit, rank, measure name,
 * shift, sign flag, an EpValeur and a PlageAcq range. Each serialized property reads and writes
 * its backing field directly, and the constructor sets the defaults: empty strings, zero, false, a
 * null EpValeur and a fresh PlageAcq. The sign flag is kept as a bool but goes to XML as text
 * through Signed, while IsSigned and r_epv give read-only, XML-ignored views of the same fields
 * that Signed and Epv expose.
 */
using System.Xml.Serialization;
namespace ep_tbt
{
    /// <summary>
    /// classe contenant les parametres d'une acquisition
    /// </summary> 
    public class Acquisition
    {
        string _nom;
        string _unite;
        string _mesure;
        int _rang;
        bool _signed;
        int _decal;
        EpValeur _epv;
        PlageAcq _plage;

        public Acquisition()
        {
            _nom = "";
            _unite = "";
            _rang = 0;
            _mesure = "";
            _signed = false;
            _decal = 0;
            _epv = null;
            // The range starts as a new object rather than null, so plage can be read without a
            // null check unless something later sets it to null.
            _plage = new PlageAcq();
        }

        public override string ToString()
        {
            // Joins the three fields with single spaces; empty fields still leave their
            // separators, so a fresh instance gives two spaces.
            return _nom + " " + _unite + " " + _mesure;
        }
        /// <summary>
        /// nom de l'acquisition
        /// </summary>
        [XmlElement("Nom")]
        public string nom
        {
            get { return _nom; }
            set { _nom = value; }
        }
        /// <summary>
        /// unite de l'acquisition
        /// </summary>
        [XmlElement("Unite")]
        public string unite
        {
            get { return _unite; }
            set { _unite = value; }
        }
        /// <summary>
        /// hors registre
        /// rang de l'acquisition a interroger
        /// </summary>
        [XmlElement("Rang")]
        public int rang
        {
            get { return _rang; }
            set { _rang = value; }
        }
        /// <summary>
        /// calculer une mesure à partir de ce registre
        /// </summary>
        [XmlElement("Mesure")]
        public string Mesure
        {
            get { return _mesure; }
            set { _mesure = value; }
        }

        [XmlElement("Decal")]
        public int Decal
        {
            get
            {
                return _decal;
            }
            set
            {
                _decal = value;
            }
        }

        [XmlElement("Signed")]
        public string Signed
        {
            get
            {
                if (_signed)
                    return "true";
                else
                    return "false";
            }
            set
            {
                // Only the exact lowercase string "true" sets the flag; "True", "1", null or any
                // other text clears it.
                if (value == "true")
                    _signed = true;
                else
                    _signed = false;
            }
        }
        /// <summary>
        /// parametre EpValeur
        /// </summary>
        [XmlElement("EpValeur")]
        public EpValeur Epv
        {
            get
            {
                return _epv;
            }
            set
            {
                _epv = value;
            }
        }

        [XmlElement("Plage")]
        public PlageAcq plage
        {
            get
            {
                return _plage;
            }
            set
            {
                _plage = value;
            }
        }

        [XmlIgnore()]
        public bool IsSigned
        {
            // Gives the bool form of the flag that Signed exposes as "true" or "false".
            get
            {
                return _signed;
            }
        }


        /// <summary>
        /// EpValeur a executer
        /// </summary>
        [XmlIgnore()]
        public EpValeur r_epv
        {
            // Returns the same object as Epv, but has no setter and is left out of XML.
            get
            {
                return _epv;
            }
        }

         
    }
}
