/*
 * Keeps an ordered list of at most 32 profile points together with a profile type character, an X
 * and a Y axis, and the conversions that turn point coordinates into register increments.
 * InitModule adapts the Y axis and its conversion to the target module. ConfigRegistre and
 * UpdatePointRegistre then copy the header and the converted points into register objects. The
 * list is saved and loaded as XML through XmlSerializer. Changing the type through TypeP or
 * TypeInt rebuilds the X axis and its time conversion, which depends on te_profil.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;

namespace ep_tbt.Profil
{
    /// <summary>
    /// The public read/write properties without XmlIgnore form the XML file: the points, UniteX,
    /// UniteY, TeProfil, Type and Cible, in that order.
    /// </summary>
    [XmlRoot("PointsProfil", IsNullable = false)]
    public class ListPointProfil
    {
        /// <summary>
        /// The limit is enforced only by the tab_point setter, which stops adding at this count.
        /// </summary>
        public const int MaxPoint = 32;
        private ArrayList a_p;
        private Axe _axe_x;
        private Axe _axe_y;
        private char _type;
        /// <summary>
        /// _calcul converts X for time profiles and is null for P and V types. _calculY converts Y,
        /// and null means Y is written as the raw percentage.
        /// </summary>
        private ICalculValeur _calcul;
        private ICalculValeur _calculY;
        private string _cible;
        // en attendant defini par registre profil link
        int te_profil = 10;//20ms profil temps

        /// <summary>
        /// Defaults to a time profile with both axes from 0 to 100 and no Y conversion. Cible stays
        /// Undef until InitModule runs.
        /// </summary>
        public ListPointProfil()
        {
            a_p = new ArrayList();
            _type = 'T';
            _axe_x = new Axe("s", 0.0, 100.0, 4);
            _axe_y = new Axe("%", 0.0, 100.0, 4);
            _cible = "Undef";
            _calcul = new calcul.CalCulTempsProfil(te_profil);
            _calculY = null;
        }
        public void InitModule(Module m)
        {
            _cible = m.Nom;
            // default sits in the first group, so any module name other than BicSIN or EL320 takes
            // the percentage path with no Y conversion.
            switch (m.Nom)
            {
                case "BICMAC300":
                case "EL310":
                default:
                    _axe_x.Unite = "%"; // les EL310 font des profils T/THETA en %
                    _calculY = null; break;
                // BicSIN and EL320 plot torque on a fixed symmetric Y range of ±2.39 in 8
                // divisions and take their Y conversion from the module's CC_bicsin calculation.
                case "BicSIN":
                case "EL320":
                    // EL320 rapport intermediaire =6.50 Gear ratio 8.43 max couple 2401.6 Nm
                    
                    _axe_y.Unite = "Nm";
                    _axe_y.Min = -2.39;
                    _axe_y.Max = 2.39;
                    _axe_y.Div = 8;
                    _calculY = m.ListRegistre.LitCalcul("CC_bicsin"); break;
            }
        }
        // écriture dans les registres de profil link avant l'envoi à l'EP
        // doit être mis a jour pour avoir la dernière conversion (modif entre 2 profil)
        public void ConfigRegistre(ListRegistreEp l_rep)
        {
            // The type is stored as its character code, so 'T' becomes 84 and 'V' becomes 86.
            // NbPoint must match the count written by UpdatePointRegistre, so both should run on
            // the same list.
            l_rep.SetParam("ConfProfil", "Type", (uint)_type);
            l_rep.SetParam("ConfProfil", "NbPoint", (uint)a_p.Count);
            l_rep.SetParam("ConfProfil", "TeProfil", (uint)te_profil);
        }
        public void UpdatePointRegistre(ListRegistreEp l_rep)
        {
            // Nothing is written if there is no PointsProfil register.
            RegistreEp re = l_rep.Recheche("PointsProfil", "");
            if (re != null)
            {
                // The register is rebuilt from scratch: two 8-bit header values, 0 and then the
                // point count, followed by X and Y for each point. For example, 3 points give 2 +
                // 6 values.
                re.Raz();
                re.AjouteValeur(new EpValeur("", "inc", RegistreEp.type_param.ENTIER_8, 0, 0));
                re.AjouteValeur(new EpValeur("", "inc", RegistreEp.type_param.ENTIER_8, (uint)a_p.Count, 0));
                
                foreach (PointProfil p in a_p)
                {
                    // V labels X in tr/mn and every other type in ms; every branch converts X with
                    // _calcul.
                    switch (_type)
                    {
                        case 'V':
                            re.AjouteValeur(p.LitValeur(0, "tr/mn", RegistreEp.type_param.ENTIER_16, _calcul)); break;
                        case 'T':
                        case 'U':
                        default:
                            re.AjouteValeur(p.LitValeur(0, "ms", RegistreEp.type_param.ENTIER_16, _calcul)); break;
                    }
                    // _axe_y.Unite est le format des coordonnées
                    // s'il est different de UnitY l'unité du module , si inconnue ou %
                    // on place directement le pourcentage
                    if (_calculY == null) 
                        re.AjouteValeur(p.LitValeur(1, _axe_y.Unite, RegistreEp.type_param.ENTIER_9, null));
                    else
                        re.AjouteValeur(p.LitValeur(1, _axe_y.Unite, RegistreEp.type_param.ENTIER_16, _calculY));
                }
                re.update = true;
            }
        }
        /// <summary>
        /// Returns false when the file is missing or was saved for another Cible, and in that case
        /// leaves this profile untouched.
        /// </summary>
        public bool LoadProfil(string f)
        {
            bool a = false;
            if (File.Exists(f))
            {
                using (StreamReader sr = new StreamReader(f))
                {
                    XmlSerializer mySerializer = new XmlSerializer(typeof(ListPointProfil));
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // DTD processing is refused and no resolver is set, so parsing the file loads
                    // no external content.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    ListPointProfil p = (ListPointProfil)mySerializer.Deserialize(XmlReader.Create(sr, settings));
                    sr.Close();
                    // restore des parama que si c'est la meme cible
                    if (p._cible == _cible)
                    {
                        a = true;
                        a_p.Clear();
                        // Assigning through tab_point keeps the 32-point limit. _type is copied to
                        // the field directly, and InitAxeX then resets the X unit and limits from
                        // the type and rebuilds the time conversion with the te_profil just
                        // copied, so the stored UniteX does not survive.
                        tab_point = p.tab_point;
                        UniteX = p.UniteX;
                        UniteY = p.UniteY;
                        te_profil = p.te_profil;
                        _type = p._type;
                        InitAxeX();
                    }
                }
            }
            return a;
        }
        public void SaveProfil(string f)
        {
            // Any existing file is deleted and replaced.
            if (File.Exists(f))
                File.Delete(f);
            // *** 1 *** Write the object to an XML file :
            using (StreamWriter sw = new StreamWriter(f))
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(ListPointProfil));
                mySerializer.Serialize(sw, this);
                sw.Close();
            }
        }
        private void InitAxeX()
        {
            // Each case sets the X unit and range. Only time profiles (T, U and any unknown
            // letter) get a conversion, built from te_profil, so te_profil must be set before this
            // runs.
            switch (_type)
            {
                case 'P': // position en tour
                    _axe_x.Unite = "tr"; _axe_x.Min = 0.0; _axe_x.Max = 20000.0;
                    _calcul = null; break;
                case 'V': // vitesse
                    _axe_x.Unite = "tr/mn"; _axe_x.Min = 0.0; _axe_x.Max = 2000.0;
                    _calcul = null; break;
                case 'T':
                case 'U':
                default:
                    _axe_x.Unite = "s"; _axe_x.Min = 0.0; _axe_x.Max = 100.0;
                    _calcul = new calcul.CalCulTempsProfil(te_profil); break;
            }
        }
        [XmlElement("PointProfil")]
        public PointProfil[] tab_point
        {
            // Returns a copy as an array, so resizing it or replacing its entries does not change
            // the profile, though the PointProfil objects are shared.
            get
            {
                PointProfil[] a = new PointProfil[a_p.Count];
                a_p.CopyTo(a);
                return a;
            }
            set
            {
                // A null value is ignored; otherwise the list is replaced, and items past the 32nd
                // are dropped.
                if (value != null)
                {
                    a_p.Clear();
                    foreach (PointProfil v in value)
                    {
                        a_p.Add(v);
                        if (a_p.Count == MaxPoint) return;
                    }

                }
            }
        }
        // ajustement des plages en fonction des min et max des points
        public void AdJustAxe()    
        {
            // The X range always starts at 0 and, through Xmax, reaches at least 10.
            _axe_x.AdJust(0.0, Xmax);
            _axe_y.AdJust(Ymin, Ymax);
        }
        [XmlElement("UniteX")]
        public string UniteX
        {
            get { return _axe_x.Unite; }
            set { _axe_x.Unite = value; }
        }

        [XmlElement("UniteY")]
        public string UniteY
        {
            get { return _axe_y.Unite; }
            set { _axe_y.Unite = value; }
        }
        [XmlElement("TeProfil")]
        public int TeProfil
        {
            get { return te_profil; }
            set { te_profil = value; }
        }
        [XmlElement("Type")]
        public char TypeP
        {
            get { return _type; }
            // TypeP keeps the points while resetting the axis; TypeInt also clears them. Because
            // TeProfil is serialized before Type, deserialization calls this setter after
            // te_profil is restored, and it overwrites the UniteX just read.
            set { _type = value;InitAxeX(); }
        }
        [XmlElement("Cible")]
        public string Cible
        {
            get { return _cible; }
            set { _cible = value; }
        }
        [XmlIgnore]
        public int TypeInt
        {
            get 
            {
                // 'U' and any other unknown letter report 0, the same as 'T'.
                switch (_type)
                {
                    case 'T': return 0;
                    case 'V': return 1;
                    case 'P': return 2;
                    default: return 0;
                }
            }
            set 
            {
                // Values other than 0, 1 and 2 select T, and the point list is emptied after the
                // axis reset.
                switch (value)
                {
                    case 0: _type = 'T'; break;
                    case 1: _type = 'V'; break;
                    case 2: _type = 'P'; break;
                    default: _type = 'T'; break;
                }
                InitAxeX();
                a_p.Clear();
            }
        }
        [XmlIgnore]
        public bool IsPoints
        {
            get { return a_p.Count > 0; }
        }
        [XmlIgnore]
        public string FormatX
        {
            get { return _axe_x.Format; }
        }
        [XmlIgnore]
        public string FormatY
        {
            get { return _axe_y.Format; }
        }
        [XmlIgnore]
        public double Xmax
        {
            get
            {
                // Starts at 10, so points with X 4 and 25 give 25, but points all below 10 still
                // give 10.
                double max = 10;
                foreach (PointProfil p in a_p)
                {
                    if (p.X > max) max = p.X;
                }
                // le maximum fixe les borne du profil à utiliser pour la plage le min est egal a zéro
                return max;
            }
        }
        [XmlIgnore]
        public ICalculValeur Calcul
        {
            get
            {
                return _calcul;
            }
            set
            {
                _calcul = value;
            }
        }
        [XmlIgnore]
        public double Ymax
        {
            get
            {
                // Starts at 0, so an all-negative profile gives Ymax 0.
                double max = 0;
                foreach (PointProfil p in a_p)
                {
                    if (p.Y > max) max = p.Y;
                }
                return max;
            }
        }
        [XmlIgnore]
        public double Ymin
        {
            get
            {
                // en pourcentage le min est zero
                if (_axe_y.Unite == "%")
                    return 0;
                // Starts at 0, so Y values 1 and 2 give 0, while Y values -1.5 and 2 give -1.5.
                double min = 0.0;
                foreach (PointProfil p in a_p)
                {
                    if (p.Y < min) min = p.Y;
                }
                // le minimum fixe les borne du profil à utiliser pour la plage le max est egal a zéro
                return min;
            }
        }
        [XmlIgnore]
        public double PlageY
        {
            get { return _axe_y.Range; }
        }
        [XmlIgnore]
        public Axe AxeX
        {
            get { return _axe_x; }
        }
        [XmlIgnore]
        public Axe AxeY
        {
            get { return _axe_y; }
        }
    }
}
