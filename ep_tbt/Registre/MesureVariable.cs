/*
 * Describes a measured variable by its column and unit, and turns raw counts into text or numbers
 * through a conversion built when Unite is set. Only "A", "V" and "W" build a conversion; any
 * other unit leaves the previous one, or none. Gain and Offset are read only at build time, so
 * they must be set before Unite. Parameters set later are forwarded to the existing conversion.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;
using System.Collections;

namespace ep_tbt.Registre
{
    [Serializable(), XmlType(TypeName = "MesureVariable")]
    public class MesureVariable
    {
        public MesureVariable()
        {
            _col = 0;
            _unite = "inc";
            _gain = 0;
            _offset = 0;
            _calcul = null;
            a_param = new ArrayList();
        }
        [XmlElement("Colonne")]
        public int Colonne
        {
            set { _col = value; }
            get { return _col; }
        }
        [XmlElement("Gain")]
        public string Gain
        {
            set { _gain = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); }
            get { return _gain.ToString(CultureInfo.InvariantCulture); }
        }
        [XmlElement("Offset")]
        public string OffsetHexa
        {
            set { _offset = UInt32.Parse(value, System.Globalization.NumberStyles.HexNumber); }
            get { return _offset.ToString("x"); }
        }
        [XmlElement("Unite")]
        public string Unite
        {
            set { _unite = value; InitCalcul(); }
            get { return _unite; }
        }
        [XmlElement("ParamValeur")]
        public ParamValeur[] tab_param
        {
            set
            {
                if (value != null)
                {
                    a_param.Clear();
                    foreach (ParamValeur tr in value)
                    {
                        a_param.Add(tr);
                    }
                    if (_calcul != null)
                    {
                        _calcul.SetParamCalcul(value);
                    }
                }
            }
            get
            {
                ParamValeur[] tp = new ParamValeur[a_param.Count];
                a_param.CopyTo(tp);
                return tp;
            }
        }
        private void InitCalcul()
        {
            bool offset = false;
            if (_offset > 0)
            {
                offset = true;
            }
            switch (_unite)
            {
                case "A":
                    // A gain of 0 means none was given, so "A" uses 64 and "V" uses 164.74. The
                    // offset only becomes a flag that is true when it is above zero.
                    if (_gain == 0)
                    { _calcul = new CalculAdcFpga(64.0, offset, true); }
                    else
                    { _calcul = new CalculAdcFpga(_gain, offset, true); }
                    break;
                case "V":
                    if (_gain == 0)
                    { _calcul = new CalculAdcFpga(164.74f, offset, true); }
                    else
                    { _calcul = new CalculAdcFpga(_gain, offset, true); }
                    break;
                case "W":
                    _calcul = new CalculPuissance();
                    // Receives the parameters stored so far; any set later reach it through
                    // tab_param.
                    _calcul.SetParamCalcul(tab_param);
                    break;
                default:
                    // Any conversion already built is kept as it was.
                    Console.WriteLine("erreur calcul" + _unite);
                    break;
            }
        }
        public string LitValeurUnite(uint v)
        {
            string res= "---";
            if (_calcul != null)
            {
               // Converted through the decimal form and formatted with the conversion's own format
               // string, then the unit is appended with no separator of its own.
               res = _calcul.ConvToDecimal(v).ToString(_calcul.FormatDeci) + _unite;
            }
            return res;
        }

        public string LitValeurUnite(double d)
        {
            string res = "-.--";
            if (_calcul != null)
            {
                // Formats the given value as is, without converting it; only the format string and
                // the unit come from the conversion.
                res = d.ToString(_calcul.FormatDeci) + _unite;
            }
            return res;
        }
        public double LitValeurDouble(uint v)
        {
            if (_calcul != null)
            {
                return _calcul.ConvToDouble(v);
            }
            // Without a conversion this returns 0, which cannot be told apart from a real zero.
            return 0;
        }
        private int _col;
        private UInt32 _offset;
        private string _unite;
        private double _gain;
        private ArrayList a_param;
        private ICalculValeur _calcul;
    }
}
