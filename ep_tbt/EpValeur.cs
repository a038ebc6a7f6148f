/*
 * Holds one register value as a raw unsigned count, together with the conversion that turns it
 * into a physical value. InitEpValeur picks the conversion from the unit string and, for some
 * units, from the register type, name, gain, divisor, offset or stored parameters. The XML
 * properties expose the same raw count in decimal, hex, converted and text forms, and the
 * converted setters run whichever conversion is current. Unite, Gain and Div each rebuild the
 * conversion, while a parameter array goes straight to the existing one.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.Globalization;

namespace ep_tbt
{
    [Serializable(), XmlType(TypeName = "EpValeur")]
    public class EpValeur
    {
        public enum TypeValeur
        {
            Mesure = 0,
            Calcul = 1
        };
        /// <summary>
        /// Field defaults leave the unit as "inc", so InitEpValeur's "inc" branch supplies a
        /// conversion and the object never starts without one.
        /// </summary>
        public EpValeur()
        {
            nom = "";
            _unite = "inc";
            _offset = 0;
            _t_val = TypeValeur.Mesure;
            _type = RegistreEp.type_param.AUCUN;
            _access = RegistreEp.access.NULL;
            _valeur = 0;
            _gain = 0;
            _div = 1;
            a_param = new ArrayList();
            InitEpValeur();
        }
        /// <summary>
        /// Copies fields without rebuilding anything. The parameter list and the conversion are
        /// references, so the copy shares them with ep, and parameters set on either object change
        /// both.
        /// </summary>
        public EpValeur(EpValeur ep)
        {
            nom = ep.nom;
            _unite = ep._unite;
            _offset = ep._offset;
            _t_val = ep._t_val;
            _type = ep._type;
            _access = ep._access;
            _gain = ep._gain;
            _div = ep._div;
            a_param = ep.a_param;
            calcul = ep.calcul;

            Valeur = ep.Valeur;
        }
        /// <summary>
        /// _gain is not assigned here, so it keeps its field default of 0 and the "V" and "A"
        /// branches fall back to their built-in gains.
        /// </summary>
        public EpValeur(string s, string u, RegistreEp.type_param t, RegistreEp.access a, uint v, uint o = 0)
        {
            nom = s;
            _unite = u;
            _type = t;
            _access = a;
            _valeur = v;
            _offset = o;
            _div = 1;
            _t_val = TypeValeur.Mesure;
            a_param = new ArrayList();
            InitEpValeur();            
        }
        /// <summary>
        /// Same as the previous constructor, but the access kind is fixed to Valeur.
        /// </summary>
        public EpValeur(string s, string u, RegistreEp.type_param t, uint v , uint o = 0)
        {
            nom = s;
            _type = t;
            _valeur = v;
            _unite = u;
            _offset = o;
            _div = 1;
            _access = RegistreEp.access.Valeur;           
            _t_val = TypeValeur.Mesure;
            a_param = new ArrayList();
            InitEpValeur();          
        }
        [XmlElement("Type")]
        public string TypeV
        {
            set
            {
                // Enum.GetNames and Enum.GetValues both list members in value order, so index i
                // pairs each name with its value. A string that matches no name leaves the type
                // unchanged.
                String[] n = Enum.GetNames(typeof(RegistreEp.type_param));
                RegistreEp.type_param[] t = (RegistreEp.type_param[])Enum.GetValues(typeof(RegistreEp.type_param));
                for (int i = 0; i < n.Length; i++)
                {
                    if (value == n[i])
                    {
                        _type = t[i];
                        break;
                    }
                }
            }
            get { return _type.ToString(); }
        }
        [XmlIgnore()]
        public ICalculValeur Calcul
        {
            get { return calcul; }
            set { calcul = value; }
        }
        private void InitEpValeur()
        {
            // The flag is true when the offset is above zero and is passed only to the "V" and "A"
            // conversions. It is read only at build time, so an offset set later takes effect only
            // once Unite, Gain or Div triggers a rebuild.
            bool is_offset = false;
            if (_offset > 0)
            {
                is_offset = true;
            }

            // Unit strings are compared exactly, so "v" and "V" select different conversions, as
            // do "°" and " °" with its leading space. An unknown unit falls to the default gain
            // conversion.
            switch (_unite)
            {
                case "(s)":
                    calcul = new ep_tbt.calcul.CalculTime();
                    break;
                case "s":
                    calcul = new ep_tbt.calcul.CalculAccTm();
                    break;
                case "ms":
                    calcul = new ep_tbt.calcul.CalculTime();
                    break;
                case "°":
                    calcul = new CalculDegre();
                    if (a_param.Count > 0)
                    { calcul.SetParamCalcul(tab_param); }
                    break;
                case "Hz":
                    // An 8-bit register with unit Hz uses a fixed constant. Any other width uses
                    // the divisor from Div, which is why setting Div rebuilds the conversion.
                    if (_type == RegistreEp.type_param.ENTIER_8)
                    { calcul = new CalculFreqRedresseur(6710); }
                    else
                    { calcul = new CalculFrequence(_div); }
                    break;
                case "%":
                    calcul = new CalculAmplitude(_type);
                    break;
                case "mA":
                    calcul = new CalculIexi();
                    break;
                case "v":
                    calcul = new ep_tbt.calcul.CalculTension();
                    calcul.SetParamCalcul(tab_param);                    
                    break;
                case "V":
                    // A gain of 0 means none was given, so "V" falls back to 164.74 and "A" to 64.
                    // Any other gain is passed through unchanged.
                    if (_gain == 0)
                    { calcul = new CalculAdcFpga(164.74f, is_offset,_t_val); }
                    else
                    { calcul = new CalculAdcFpga(_gain, is_offset,_t_val); }
                    break;
                case "A":
                    if (_gain == 0)
                    { calcul = new CalculAdcFpga(64, is_offset,_t_val); }
                    else
                    { calcul = new CalculAdcFpga(_gain, is_offset,_t_val); }
                    break;
                case " °":
                    // Names containing "dph" get 360 and all others get 180, so renaming a value
                    // can change its conversion at the next rebuild.
                    if (nom.Contains("dph"))
                    { calcul = new CalculRetard(360); }
                    else
                    { calcul = new CalculRetard(180); }
                    break;
                case "tr/mn":
                    // Stored parameters take priority. Without them the name decides, and "freq"
                    // is checked before "gt", so a name containing both gets CalculVitFreq.
                    if ((a_param != null) && (a_param.Count > 0))
                    {
                        calcul = new CalculKaN(tab_param);
                    }
                    else
                    {
                        if (nom.Contains("freq"))
                        {
                            calcul = new CalculVitFreq(5);
                        }
                        else
                        {
                            if (nom.Contains("gt"))
                            {
                                calcul = new ep_tbt.calcul.CalculVitGt(1);
                            }
                            else
                            {
                                calcul = new CalculKaN(10, 1);
                            }
                        }
                    }
                    break;
                case "Nm":
                    calcul = new CalculCouple();
                    if ((a_param != null) && (a_param.Count > 0))
                    { calcul.SetParamCalcul(tab_param); }
                    break;
                case " W":
                    calcul = new CalculPuissance();
                    if ((a_param != null) && (a_param.Count > 0))
                    { calcul.SetParamCalcul(tab_param); }
                    break;
                case "Wh":
                    calcul = new ep_tbt.calcul.CalculEnergie();
                    break;
                case "Nm/(tr/mn)":
                case "%/tr/mn":
                    // Both units share one conversion type, and stored parameters replace the
                    // built-in pair 360, 10.
                    if (a_param.Count > 0)
                    { calcul = new CalculKaN(tab_param); }
                    else
                    { calcul = new CalculKaN(360, 10); }
                    break;
                case "%/tr/s²":
                    if (a_param.Count > 0)
                    { calcul = new CalculKbnn(tab_param); }
                    else
                    { calcul = new CalculKbnn(360, 10); }
                    break;
                case "ts/s²":
                    calcul = new ep_tbt.calcul.CalculAcceleration();
                    calcul.SetParamCalcul(tab_param);
                    break;
                case "tr":
                case "inc":
                    calcul = new CalculInc();
                    break;
                case "°C":
                    // Only the exact name "t_ond" gets CalculTempPTC; every other °C value uses
                    // CalculGain.
                    if (nom == "t_ond")
                    { calcul = new ep_tbt.calcul.CalculTempPTC(); }
                    else
                    { calcul = new ep_tbt.calcul.CalculGain(); }
                    break;
                default:
                    calcul = new ep_tbt.calcul.CalculGain();
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the conversion and hands it the parameters already stored.
        /// </summary>
        private void ReInitEpValeur()
        {
            // When parameters exist they are passed again whatever the unit, because the branch
            // that built the conversion may not have passed them.
            InitEpValeur();
            if (a_param.Count > 0)
            { calcul.SetParamCalcul(tab_param); }
        }
        public string ValeurS
        {
            get
            {
                // The register width sets the number of hex digits, so ENTIER_12 with raw 42 gives
                // "02A", and ENTIER_9 uses as many digits as needed. CARACT treats the raw value
                // as a character code and throws OverflowException above 65535. Types not listed
                // give an empty string.
                switch (_type)
                {
                    case RegistreEp.type_param.CARACT:
                        return Convert.ToChar(_valeur).ToString();
                    case RegistreEp.type_param.ENTIER_9:
                        return _valeur.ToString("X");

                    case RegistreEp.type_param.ENTIER_8:
                        return _valeur.ToString("X2");
                    case RegistreEp.type_param.ENTIER_12:
                        return _valeur.ToString("X3");
                    case RegistreEp.type_param.ENTIER_16:
                        return _valeur.ToString("X4");
                    case RegistreEp.type_param.ENTIER_32:
                        return _valeur.ToString("X8");
                    default:
                        return "";
                }
            }
        }

        [XmlElement("Nom")]
        public string Nom
        {
            get { return nom; }
            set { nom = value; }
        }
        [XmlElement("TypeVal")]
        public string TypeVal
        {
            get
            {
                switch (_t_val)
                {
                    case TypeValeur.Mesure:
                        return "Mesure";
                    case TypeValeur.Calcul:
                        return "Calcul";
                }
                return "Mesure";
            }
            set
            {
                // Any string other than "Calcul", including an empty one, reads as Mesure.
                switch (value)
                {
                    case "Calcul":
                        _t_val = EpValeur.TypeValeur.Calcul;                        
                        break;
                    default:
                        _t_val = EpValeur.TypeValeur.Mesure;
                        break;
                }
            }

        }
        [XmlElement("Offset")]
        public string OffsetHexa
        {
            get { return _offset.ToString("x"); }
            // Parsed as hex digits without a "0x" prefix. Setting the offset does not rebuild the
            // conversion.
            set { _offset = UInt32.Parse(value, System.Globalization.NumberStyles.HexNumber); }
        }
        [XmlElement("ValFloat")]
        public string ValFloat
        {
            // The raw count written or read depends on whichever conversion is current at that
            // moment.
            get {return calcul.ConvToDouble(_valeur).ToString(CultureInfo.InvariantCulture); }
            set {
                // Parsed as a double, while ValUnite parses a decimal and uses the decimal
                // overload. Either way the stored result is the whole count that the conversion
                // returns, so reading it back can differ from the text written.
                double v =  double.Parse(value, CultureInfo.InvariantCulture);
                _valeur = calcul.ConvToInt(v);
            }
        }

        [XmlElement("ValUnite")]
        public string ValUnite
        {
            // Formatted and parsed with the invariant culture, so any locale reads back its output.
            get { return calcul.ConvToDouble(_valeur).ToString(CultureInfo.InvariantCulture); }
            set
            {
                _valeur = calcul.ConvToInt(decimal.Parse(value, CultureInfo.InvariantCulture));
            }
        }
        [XmlElement("ValDeci")]
        public string ValDeci
        {
            // Decimal text of the raw count; ValChar writes and reads exactly the same text.
            get { return _valeur.ToString(); }
            set { Valeur = UInt32.Parse(value); }
        }
        [XmlElement("ValHex")]
        public string ValHex
        {
            // Lower-case hex of the raw count, read back as hex without a prefix.
            get { return _valeur.ToString("x"); }
            set { _valeur = UInt32.Parse(value, System.Globalization.NumberStyles.HexNumber); }
        }
        [XmlElement("ValChar")]
        public string ValChar
        {
            get { return _valeur.ToString(); }
            // Reads back the decimal digits that the getter writes.
            set { Valeur = UInt32.Parse(value); }
        }
        [XmlElement("Unite")]
        public string Unite
        {
            get
            {
                // Only the reported text changes: the stored unit stays "v" and keeps its own
                // conversion.
                if (_unite == "v")
                { return "V"; }
                return _unite;
            }
            set
            {
                _unite = value;
                // Changing the unit rebuilds the conversion; Gain and Div rebuild it too, so they
                // may come after Unite.
                InitEpValeur();
            }
        }
        [XmlElement("Gain")]
        public string Gain
        {
            get { return _gain.ToString(CultureInfo.InvariantCulture); }
            set
            {
                // Invariant culture, so "164.74" parses the same under any locale.
                _gain = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                ReInitEpValeur();
            }
        }
        [XmlIgnore()]
        public double gain
        {
            get { return _gain; }
        }
        [XmlIgnore()]
        public  Int16 ValeurShort
        {
            get
            {
                // Keeps the low 16 bits and, in the default unchecked context, reinterprets them
                // as signed. Raw 0x0001FFFF gives -1, and raw 0x7FFF gives 32767.
                UInt32 v = _valeur & 0xffff;
                return (Int16)v;
            }

        }

        [XmlElement("ParamValeur")]
        public ParamValeur[] tab_param
        {
            get
            {
                // Returns a new array, so changing its slots does not touch the stored list,
                // although the ParamValeur objects themselves are shared.
                ParamValeur[] tp = new ParamValeur[a_param.Count];
                a_param.CopyTo(tp);
                return tp;
            }
            set
            {
                // A null array is ignored and the stored parameters are kept. Otherwise the
                // parameters are replaced and handed to the current conversion straight away.
                if (value != null)
                {
                    a_param.Clear();
                    foreach (ParamValeur tr in value)
                    {
                        a_param.Add(tr);
                    }
                    if (calcul != null)
                    {
                        calcul.SetParamCalcul(value);
                    }
                }
            }
        }
        /// <summary>
        /// permet de recupérer le calcul de cette valeur.
        /// </summary>
        [XmlIgnore()]
        public ICalculValeur CalculVal
        {
            get { return calcul; }
        }
        [XmlIgnore()]
        public double ValeurDouble
        {
            // The double and decimal forms go through the same conversion, and both setters store
            // the count it returns.
            get { return calcul.ConvToDouble(_valeur); }
            set { _valeur = calcul.ConvToInt(value); }
        }
        [XmlIgnore()]
        public decimal ValeurDecimal
        {
            get { return calcul.ConvToDecimal(_valeur); }
            set { _valeur = calcul.ConvToInt(value); }
        }
        [XmlIgnore()]
        public string FormatDeci
        {
            get { return calcul.FormatDeci; }
        }
        [XmlIgnore()]
        private UInt32 ValeurOffset
        {
            get
            {
                // With no offset the raw value is returned as is; otherwise bit 11 chooses the
                // direction. Raw 0x0805 with offset 5 gives 0x0800, and raw 0x0005 gives 0x000A. A
                // subtraction below zero wraps around in an unchecked context.
                if (_offset == 0)
                {
                    return _valeur;
                }

                if ((_valeur & 0x0800) == 0x0800)
                { return _valeur - _offset; }
                else
                { return _valeur + _offset; }
            }
        }
        [XmlElement("Valeur")]
        public uint Valeur
        {
            get 
            {
                return _valeur; 
            }
            set 
            { 
                _valeur = value;                         
            }
        }
        [XmlElement("Div")]
        public double Div
        {
            set
            {
                // Only the Hz conversion for widths other than 8 bits reads the divisor, yet every
                // unit is rebuilt.
                _div = value;
                ReInitEpValeur();
            }
            get { return _div; }
        }
        public void ModifBit(bool etat, int b)
        {
            if (etat)
            {
                // Shift counts on an int wrap modulo 32, so b = 32 acts on bit 0.
                _valeur |= (uint)(1 << b);
            }
            else
            {
                uint mask = (uint)(1 << b);
                uint v = _valeur & mask;
                // Toggles the bit only when it is set, which always leaves it cleared.
                if (v != 0)
                {
                    _valeur ^= (uint)(1 << b);
                }
            }
        }
        public bool LitBit(int b)
        {
            uint mask = (uint)(1 << b);
            uint v = _valeur & mask;
            if (v != 0)
            {
                return true;
            }
            return false;
        }
        public RegistreEp.type_param type
        {
            get { return _type; }
        }
        public bool SetParamCalcul(string n, decimal d)
        {
            // Returns false when there is no conversion or when the conversion rejects the name.
            return calcul != null && calcul.SetParamCalcul(n, d);
        }
        public bool LitParamCalcul(string n, ref decimal d)
        {
            return calcul != null && calcul.LitParamCalcul(n, ref d);
        }
        public uint IncMin { get { return 0; } }
        public uint IncMax
        {
            get
            {
                // Largest raw count for each register width; CARACT, AUCUN and any other type give
                // 0.
                switch (_type)
                {
                    case RegistreEp.type_param.ENTIER_8:
                        return 255;
                    case RegistreEp.type_param.ENTIER_9:
                        return 511;

                    case RegistreEp.type_param.ENTIER_12:
                        return 4095;
                    case RegistreEp.type_param.ENTIER_16:
                        return 65535;
                    case RegistreEp.type_param.ENTIER_32:
                        return uint.MaxValue;
                    default:
                        return 0;
                }
            }
        }
        private string nom;
        private UInt32 _valeur;
        private UInt32 _offset;
        private double _div;
        private string _unite;
        private TypeValeur _t_val;
        private RegistreEp.type_param _type;
        private RegistreEp.access _access;
        private ICalculValeur calcul;
        private double _gain;
        private ArrayList a_param;
        public decimal ValMin
        {
            get
            {
                // The bounds come from the conversion's own MaxInc, not from the register width
                // that IncMax reports.
                return calcul.ConvToDecimal(0);
            }
        }
        public decimal ValMax
        {
            get
            {
                return calcul.ConvToDecimal(calcul.MaxInc);
            }
        }
        public uint CalculInc(decimal d)
        {
            return calcul.ConvToInt(d);
        }
        public decimal CalculDeci(uint v)
        {
            return calcul.ConvToDecimal(v);
        }
    }
}
