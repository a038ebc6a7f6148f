/*
 * XML description of a variable to display: its Nom, the Registre and Variable names that locate
 * it, a Ligne, a Type code, a Signe, a Unite, any number of Mesure entries and a CalculMesureVar
 * calculation. ListRegistreEp.LitValeurUnite reads Registre, Variable and Signe from it. There, an
 * empty Registre means Variable names the register itself, and Signe is passed to the register's
 * unit lookup. Strings start empty, Signe starts at 1, and the calculation starts as a default
 * CalculMesureVariable.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace ep_tbt.Registre
{
    public class NomVariable
    {
        private string _nom;
        private string _var;
        private string _reg;
        private int _type;
        private int _ligne;
        private string _mode;
        private int _signe;
        private string _unite;
        /// <summary>
        /// Untyped list of MesureVariable entries, exposed as the tab_mv array.
        /// </summary>
        private ArrayList a_mesure;
        private CalculMesureVariable _c_var;

        public NomVariable()
        {
            _nom = "";
            _var = "";
            _reg = "";
            _mode = "";
            _unite = "";
            _type = 0;
            _ligne = 0;
            // Defaults to 1, the same sign ListRegistreEp passes when it looks up a unit by two
            // names.
            _signe = 1;
            a_mesure = new ArrayList();
            _c_var = new CalculMesureVariable();
        }

        [XmlElement("CalculMesureVar")]
        public CalculMesureVariable CalVar
        {
            get
            {
                return _c_var;
            }
            set
            {
                _c_var = value;
            }
        }

        [XmlElement("Unite")]
        public string Unite
        {
            get
            {
                return _unite;
            }
            set
            {
                _unite = value;
            }
        }

        [XmlElement("Nom")]
        public string Nom
        {
            get
            {
                return _nom;
            }
            set
            {
                _nom = value;
            }
        }

        [XmlElement("Registre")]
        public string Registre
        {
            get
            {
                return _reg;
            }
            set
            {
                _reg = value;
            }
        }
        [XmlElement("Variable")]
        public string Variable
        {
            get
            {
                return _var;
            }
            set
            {
                _var = value;
            }
        }

        /// <summary>
        /// Without an XmlElement attribute, the serializer writes this property under its own name,
        /// Mode.
        /// </summary>
        public string Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        [XmlElement("Ligne")]
        public int Ligne
        {
            get
            {
                return _ligne;
            }
            set
            {
                _ligne = value;
            }
        }
        [XmlElement("Type")]
        public int Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        [XmlElement("Signe")]
        public int Signe
        {
            get
            {
                return _signe;
            }
            set
            {
                _signe = value;
            }
        }

        [XmlElement("Mesure")]
        public MesureVariable[] tab_mv
        {
            get
            {
                MesureVariable[] mv = new MesureVariable[a_mesure.Count];
                a_mesure.CopyTo(mv);
                return mv;
            }
            set
            {
                // A null array is ignored; otherwise the measures are replaced, so entries from an
                // earlier assignment never remain.
                if (value != null)
                {
                    a_mesure.Clear();
                    foreach (MesureVariable v in value)
                    {
                        a_mesure.Add(v);
                    }
                }
            }
        }
    }
}
