/*
 * Describes one oscilloscope trace: its rank, name, unit, colour, sign, bit shift and the
 * ICalculValeur that turns raw samples into physical values. When no conversion is supplied,
 * SetGainUnite picks one from the unit text and, for some units, the name; ModifVoie, the Unite
 * setter and the conf setter all go through it. GetTabPoint turns a sample array into ZedGraph
 * points whose x is the index times the sample period. Cnfvo and conf copy the settings out to,
 * and in from, configuration objects, and the two small event classes carry a trace count and a
 * change to one trace.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

using ZedGraph;

using ep_tbt.calcul;


namespace ep_tbt
{
    public class EventNbVoie
    {
        public int nb;
        public EventNbVoie(int n)
        {
            nb = n;
        }

    }

    public class EventArgModifVoie
    {
        public string nom;
        public string unite;
        public int rang;
        public bool signed;

        public EventArgModifVoie(int r, string n, string u, bool s)
        {
            rang = r;
            nom = n;
            unite = u;
            signed = s;
        }
    }


    /// <summary>
    /// 
    /// Classe qui decrit une voie pour l'oscillo, en rang nom et unite avec un couleur et un calcul
    /// 
    /// </summary>
    /// 
    public class VoieOscillo : IOscillo
    {
        #region variable 
        int _rang;
        string _nom;
        string _unite;
        double _gain;
        /// <summary>
        /// Packed colour value: couleur keeps only its red, green and blue bytes, while lv_voie
        /// uses all of it.
        /// </summary>
        int arg_color;
        bool _enable;
        bool _signed;
        /// <summary>
        /// Left shift applied to each sample before conversion; zero or a negative value means no
        /// shift.
        /// </summary>
        int _decal;
        /// <summary>
        /// Null until a configuration or SetGainUnite supplies it; SetGainUnite fills it only while
        /// it is null.
        /// </summary>
        ICalculValeur calcul;
        #endregion

        #region constructeur
        public VoieOscillo()
        {
            _decal = 0;
            _gain = 0.0;
            _rang = 0;
            _nom = "";
            arg_color = 0;
            _unite = "";
            _signed = false;
            this.calcul = null;

            _enable = true;

        }

        /// <summary>
        /// _gain stays 0, so SetGainUnite uses the fixed default gain for "V" and "A".
        /// </summary>
        public VoieOscillo(int r, string n, string u, int c, bool s)
        {
            _decal = 0;
            _rang = r;
            _nom = n;
            arg_color = c;
            _unite = u;
            _enable = true;
            _signed = s;
            _gain = 0.0;
            SetGainUnite();
        }

        /// <summary>
        /// A configured conversion is kept as it is; only when none is given is one chosen from the
        /// unit, with _signed and _gain left at false and 0.
        /// </summary>
        public VoieOscillo(ConfVoie _cnf)
        {
            _decal = _cnf.decal;
            _rang = _cnf.Rang;
            _nom = _cnf.Nom;
            arg_color = _cnf.ArgCouleur;
            _unite = _cnf.Unite;

            _enable = _cnf.Visible;

            if (_cnf.Calcul != null)
            {
                calcul = _cnf.Calcul;
            }
            else
            {
                SetGainUnite();
            }
        }
        #endregion

#region gain
        /// <summary>
        /// Does nothing when a conversion already exists. Units are compared exactly, including the
        /// leading space in " °" and " W", and any other unit, "" included, gets CalculInc; with
        /// "%" the name "E0" selects ENTIER_12, and with " °" a name containing "dph" gives 360u
        /// instead of 180u.
        /// </summary>
        private void SetGainUnite()
        {
            if (calcul == null)
            {

                switch (_unite)
                {
                    case "V":
                        // A zero _gain selects the fixed default value passed to CalculAdcFpga.
                        if (_gain == 0.0)
                        {
                            calcul = new CalculAdcFpga(
                                164.74f, _signed, EpValeur.TypeValeur.Mesure);
                        }
                        else
                        {
                            calcul = new CalculAdcFpga(
                                _gain, _signed, EpValeur.TypeValeur.Mesure);
                        }
                        break;
                    case "A":
                        if (_gain == 0.0)
                        {
                            calcul = new CalculAdcFpga(
                                64.0, _signed, EpValeur.TypeValeur.Mesure);
                        }
                        else
                        {
                            calcul = new CalculAdcFpga(
                                _gain, _signed, EpValeur.TypeValeur.Mesure);
                        }
                        break;
                    case "%":
                        if (_nom == "E0")
                        {
                            calcul = new CalculAmplitude(RegistreEp.type_param.ENTIER_12);
                        }
                        else
                        {
                            calcul = new CalculAmplitude(RegistreEp.type_param.ENTIER_8);
                        }
                        break;
                    case " °":
                        if (_nom.Contains("dph"))
                        {
                            calcul = new CalculRetard(360u);
                        }
                        else
                        {
                            calcul = new CalculRetard(180u);
                        }
                        break;
                    case "mA":
                        calcul = new CalculIexi();
                        break;
                    case "Nm":
                        calcul = new CalculCouple();
                        break;
                    case " W":
                        calcul = new CalculPuissance();
                        break;
                    default:
                        calcul = new CalculInc();
                        break;

                }

            }
        }
#endregion

        /// <summary>
        /// The conversion is dropped first, so SetGainUnite builds it for the new unit and sign.
        /// </summary>
        public void ModifVoie(string n, string u, bool s)
        {
            _nom = n;
            _unite = u;
            _signed = s;
            calcul = null;
            SetGainUnite();
        }

        /// <summary>
        /// True only for an enabled trace whose unit equals u exactly.
        /// </summary>
        public bool AxeYVisible(string u)
        {
            if ((_enable) && (u == _unite)) return true;
            else return false;

        }

        /// <summary>
        /// For te 0.001, sample 3 gets x 0.003; with _decal 4, a raw 3 becomes 48 before
        /// conversion. A conversion must be set, since calcul is used without a null check.
        /// </summary>
        public PointPairList GetTabPoint(int[] t_int, double te)
        {
            PointPairList points = new PointPairList();
            for (int i = 0; i < t_int.Length; i++)
            {
                double x = Convert.ToDouble(i) * te;
                int pp = t_int[i];
                if (_decal > 0)
                {
                    pp = pp << _decal;
                }

                double y = calcul.ConvToDouble((uint)pp);
                points.Add(x, y);
            }

            return points;

        }

        /// <summary>
        /// The getter fills only the conversion, name, unit and colour; the setter also takes the
        /// sign and visibility, and it keeps the given conversion as is.
        /// </summary>
        public CnfVO Cnfvo
        {
            get
            {
                CnfVO _cnfvo = new CnfVO();
                _cnfvo._calcul = calcul;
                _cnfvo.nom = _nom;
                _cnfvo.unite = _unite;
                _cnfvo.arg_c = arg_color;
                return _cnfvo;
            }
            set
            {
                calcul = value._calcul;
                _nom = value.nom;
                _unite = value.unite;
                _signed = value.signed;
                arg_color = value.arg_c;
                _enable = value.confvoie.Visible;
            }
        }
        #region propriete

        [XmlIgnore()]
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        [XmlIgnore()]
        public int Decal
        {
            get { return _decal; }
        }
        [XmlElement("Nom")]
        public string Nom
        {
            get { return _nom; }
            set { _nom = value; }
        }

        [XmlElement("Couleur")]
        public int ArgCouleur
        {
            get { return arg_color; }
            set { arg_color = value; }
        }

        /// <summary>
        /// For 0x00FF8000 this gives red 255, green 128, blue 0; the top byte is dropped, so the
        /// colour is opaque.
        /// </summary>
        public Color couleur
        {
            get
            {
                int r = (arg_color & 0x00ff0000) >> 16;
                int g = (arg_color & 0x0000ff00) >> 8;
                int b = (arg_color & 0x000000ff);
                return Color.FromArgb(r, g, b);
            }
        }
        [XmlElement("Rang")]
        public int Rang
        {
            get { return _rang; }
            set { _rang = value; }
        }

        [XmlElement("Unite")]
        public string Unite
        {
            get { return _unite; }
            // SetGainUnite keeps an existing conversion, so changing only the unit leaves the old
            // conversion in place; ModifVoie clears it first.
            set
            {
                _unite = value;
                SetGainUnite();
            }
        }
        [XmlElement("Signed")]
        public bool Signed
        {
            get { return _signed; }
            set { _signed = value; }
        }

        /// <summary>
        /// Returns 0 when no conversion is set.
        /// </summary>
        public double Calcul(int v)
        {
            double val = 0;

            if (calcul != null)
            {
                val = calcul.ConvToDouble((uint)v);
            }
            return val;
        }

        [XmlIgnore()]
        public bool IsUniteXTime
        {
            get
            {
                return true;
            }
        }

        public IConf conf
        {
            get
            {
                return new ConfVoie()
                {
                    
                    Calcul= this.calcul,
                    decal = _decal,
                    Nom = _nom,
                    Rang = _rang,
                    Unite = _unite,
                    ArgCouleur = arg_color
                };
            }
            // The value must be a ConfVoie or the cast throws; a null Calcul in it lets
            // SetGainUnite choose one from the unit.
            set
            {
                ConfVoie cf = (ConfVoie)value;
                _decal = cf.decal;
                calcul = cf.Calcul;
                _nom = cf.Nom;
                _rang = cf.Rang;
                _unite = cf.Unite;
                _enable = cf.Visible;
                arg_color = cf.ArgCouleur;
                SetGainUnite();
            }
        }

        /// <summary>
        /// Rank, name and unit columns, each drawn in the trace colour.
        /// </summary>
        public ListViewItem lv_voie
        {
            get
            {
                ListViewItem lv = new ListViewItem(_rang.ToString());
                lv.ForeColor = Color.FromArgb(arg_color);
                ListViewItem.ListViewSubItem ln = new ListViewItem.ListViewSubItem();

                ListViewItem.ListViewSubItem lu = new ListViewItem.ListViewSubItem();
                lu.ForeColor = Color.FromArgb(arg_color);
                lu.Text = _unite;
                ln.Text = _nom;
                ln.ForeColor = Color.FromArgb(arg_color);
                lv.SubItems.Add(ln);
                lv.SubItems.Add(lu);
                return lv;
            }
        }
        #endregion
    }

}
