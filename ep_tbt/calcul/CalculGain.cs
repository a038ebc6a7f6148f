/*
 * Converts linearly between increments and a physical value with a single Gain parameter.
 * CalculTension reuses this conversion unchanged. Gain is set by name with a decimal or from a
 * ParamValeur array parsed with the invariant culture.
 */
using System;
using System.Globalization;

namespace ep_tbt.calcul
{
    /// <summary>
    /// Conversion linéaire : valeur physique = incréments * gain, le gain venant du paramètre
    /// "Gain" (1 par défaut).
    /// </summary>
    public class CalculGain : ICalculValeur
    {
        double _gain = 1;

        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }
        public uint ConvToInt(double v)
        {
            // A gain of zero or less maps every value to 0 increments instead of dividing by it.
            // With a gain of 0.01, 2.5 gives 250 after rounding; a negative or too-large quotient
            // makes Convert.ToUInt32 throw OverflowException.
            if (_gain > 0)
            {
                return Convert.ToUInt32(v / _gain);
            }
            return 0;
        }
        public double ConvToDouble(uint v_reg)
        {
            return v_reg * _gain;
        }
        public decimal ConvToDecimal(uint v_reg)
        {
            return Convert.ToDecimal(ConvToDouble(v_reg));
        }
        public double Gain { get { return _gain; } }
        public string FormatDeci { get { return "0.00 "; } }
        public bool SetParamCalcul(string n, decimal d)
        {
            if (n == "Gain")
            {
                _gain = Convert.ToDouble(d);
                return true;
            }
            return false;
        }
        public void SetParamCalcul(ParamValeur[] t_p)
        {
            foreach (ParamValeur pv in t_p)
            {
                // Only Gain entries are used, each parsed directly as a double; if the array holds
                // several, the last one wins.
                if (pv.Nom == "Gain")
                {
                    _gain = double.Parse(pv.Valeur, CultureInfo.InvariantCulture);
                }
            }
        }
        public bool LitParamCalcul(string n, ref decimal d)
        {
            if (n == "Gain")
            {
                d = Convert.ToDecimal(_gain);
                return true;
            }
            return false;
        }
        /// <summary>
        /// The full unsigned 16-bit range, 0 to 65535 increments.
        /// </summary>
        public uint MaxInc { get { return 0xffff; } }
        public bool Signed { get { return false; } }
    }

    /// <summary>
    /// Tension ("v") : la même règle linéaire que CalculGain.
    /// </summary>
    public class CalculTension : CalculGain
    {
    }
}
