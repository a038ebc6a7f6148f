/*
 * Converts between an energy register count and a real value using the fixed linear factor 0.43633
 * / (226.8 × 3600), and back again. It is unsigned, displays three decimals and has no settable
 * parameters.
 */
using System;
using System.Xml.Serialization;


namespace ep_tbt.calcul
{
    /// <remarks>  [W]   [Jscan=(val_num/226.8)*(0.43633/modePRF)]  </remarks>
    public class CalculEnergie : ICalculValeur
    {
        private int _type;
        private double _g_v = 0.43633;
        private int _div = 3600;
        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }

        /// <summary>
        /// Inverse of ConvToDouble: the value divided by Gain.
        /// </summary>
        public uint ConvToInt(double d)
        {
			// Convert.ToUInt32 rounds to the nearest count and throws OverflowException for
			// results below -0.5.
			return Convert.ToUInt32(d / Gain);
        }

        public double ConvToDouble(uint v)
        {
            int i = (int)v;
            // Example: 816480 counts, which is 226.8 × 3600, give exactly 0.43633.
            return Convert.ToDouble(i) / (226.8 * _div) * _g_v;
        }

        public decimal ConvToDecimal(uint v)
        {
            return Convert.ToDecimal(ConvToDouble(v));
        }

        public string FormatDeci
        {
            get
            {
                return "0.000 ";
            }
        }

        public uint MaxInc
        {
            get
            {
                // int.MaxValue, the largest count that the int cast in ConvToDouble keeps
                // positive.
                return 0x7fffffff;
            }
        }

        public double Gain
        {
            get
            {
                return 1/(226.8*_div)*_g_v;
            }
        }

        public bool Signed
        {
            get
            {
                return false;
            }
        }
        public bool SetParamCalcul(string n, decimal d)
        {
            return false;
        }

        public bool LitParamCalcul(string n, ref decimal d)
        {
            return false;
        }

        public void SetParamCalcul(ParamValeur[] t_p)
        {
        }
    }
}
