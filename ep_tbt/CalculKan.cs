/*
 * Converts between a profile value and the unsigned integer increment stored in a register by one
 * scale factor, Gain, derived from the encoder count and Tev. ConvToInt divides by Gain and
 * rounds, ConvToDouble multiplies back, and the decimal overloads only cast around them.
 * Parameters can be set one at a time by name or from a ParamValeur array. Gain is recomputed on
 * every read, so later conversions use new values at once.
 */
using System;
// calcul de conversion entre valeur de profil et incrément dans les registres 
namespace ep_tbt
{
    public class CalculKaN:ICalculValeur
    {
        private uint _codeur;
        private uint _tev;
        // gain si ajustement en fonction du résultat
        private double _gain;

        public CalculKaN(uint c, uint t)
        {
            _codeur = c;
            _tev = t;
            _gain = 200.0; //60/(4*360) =1/24 période= ~¨12ms
        }
        /// <summary>
        /// Starts encoder and Tev at 1, so if the array omits them Gain is 60/4*200 = 3000.
        /// </summary>
        public CalculKaN(ParamValeur[] t_p)
        {
            _codeur = 1;
            _tev = 1;
            SetParamCalcul(t_p);
        }
        public double Gain
        {
            get 
            {
                // Falls back to 1.0 when either parameter is 0. Otherwise, with codeur 360 and Tev
                // 1, 60/(4*360) = 0.04167, and times 200 this gives about 8.33.
                double a = 1.0;
                if (_codeur > 0.0 && _tev > 0.0)
                {
                    a = 60.0;
                    a = a / (4u * _codeur * _tev);
                    a = a * 200.0;
                }
                return a;
            }
        }
        public uint ConvToInt(decimal d)
        {
            return ConvToInt((double)d);
        }
        public uint ConvToInt(double v)
        {
            // Convert.ToUInt32 rounds to the nearest integer with halves going to even, and throws
            // OverflowException for a negative or too large quotient. With Gain 3000, the value
            // 4500 gives 1.5 and rounds to 2.
            double a = v/Gain;
            return Convert.ToUInt32(a);
        }
        public double ConvToDouble(uint v_reg)
        {
            return v_reg * Gain;
        }
        public decimal ConvToDecimal(uint v_reg)
        {
            return Convert.ToDecimal(ConvToDouble(v_reg));
        }
        public bool SetParamCalcul(string n, decimal d)
        {
            // Names are compared case-sensitively; any other name changes nothing and returns
            // false.
            switch (n)
            {
                case "codeur":
                    _codeur = Convert.ToUInt32(d);
                    return true;
                case "Tev":
                    _tev = Convert.ToUInt32(d);
                    return true;
                case "Gain":
                    _gain = Convert.ToDouble(d);
                    return true;
            }

            return false;
        }
        public void SetParamCalcul(ParamValeur[] t_p)
        {
            // Unknown names are skipped silently, and entries are applied in array order, so a
            // repeated name keeps its last value.
            foreach (ParamValeur pv in t_p)
            {
                switch (pv.Nom)
                {
                    case "codeur":
                        _codeur = Convert.ToUInt32(pv.Valeur); break;
                    case "Tev":
                        _tev = Convert.ToUInt32(pv.Valeur); break;
                    case "Gain":_gain=Convert.ToDouble(pv.Valeur,System.Globalization.CultureInfo.InvariantCulture); break;
                }
            }
        }
        public bool LitParamCalcul(string n,ref decimal d)
        {
            // Only codeur and Tev can be read back; Gain and any other name return false and leave
            // d untouched.
            switch (n)
            {
                case "codeur":
                    d = Convert.ToDecimal(_codeur); return true;
                case "Tev":
                    d = Convert.ToDecimal(_tev); return true;
            }
            return false;
        }
        public string FormatDeci
        {
            get
            {
                return "0. ";
            }
        }
        public uint MaxInc
        {
            get
            {
                return 32767;
            }
        }
        public bool Signed
        {
            get
            {
                return false;
            }
        }
    }
}
