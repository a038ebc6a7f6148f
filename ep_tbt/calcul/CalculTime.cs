/*
 * Converts between a register count and a time value at 1000 counts per unit: ConvToInt multiplies
 * by 1000, while ConvToDouble and ConvToDecimal divide by 1000. It keeps no state.
 */
using System;

namespace ep_tbt.calcul
{
    class CalculTime : ICalculValeur
    {
        void Calculms()
        {
        }

        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }

        public uint ConvToInt(double d)
        {
            // Rounded to the nearest count, so 1.001 gives 1001; a negative input throws.
            return Convert.ToUInt32(1000*d);
        }

        /// <summary>
        /// Dividing by 1000.0 keeps the fraction, so 1500 gives 1.5 rather than 1.
        /// </summary>
        public double ConvToDouble(uint v)
        {
            return v / 1000.0;
        }

        public decimal ConvToDecimal(uint v)
        {
            return Convert.ToDecimal(ConvToDouble(v));
        }

        public string FormatDeci
        {
            get { return "0.000 "; }
        }

        public uint MaxInc
        {
            get { return UInt32.MaxValue; }
        }

        public double Gain
        {
            get { return 0.001; }
        }

        public bool Signed
        {
            get { return false; }
        }

        /// <summary>
        /// Returns false for any name because the class has no parameter to set.
        /// </summary>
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
