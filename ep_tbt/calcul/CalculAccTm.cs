/*
 * Divides the raw count by 100 and returns 5000 / (60 × that quotient); ConvToInt applies the same
 * formula in reverse. No parameters are accepted.
 */
using System;

namespace ep_tbt.calcul
{
    public class CalculAccTm : ICalculValeur
    {
        public CalculAccTm()
        {
            v_max = 5000;
            _facteur = 100;
        }
        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }
        public uint ConvToInt(double d)
        {
            // An input of 83.33 gives 100 × 5000 / (60 × 83.33) ≈ 100. An input of 0 gives
            // infinity, which makes Convert.ToUInt32 throw OverflowException.
            double v =  _facteur * v_max / (60.0  * d );
            return Convert.ToUInt32(v);
        }
        public double ConvToDouble(uint v)
        {
            // Raw 100 gives a quotient of 1 and a result of 83.33. Raw 0 divides by zero and
            // yields infinity, which ConvToDecimal cannot convert.
            double t_s = (double)v / _facteur;
            return v_max / (60 * t_s);
        }
        public decimal ConvToDecimal(uint v)
        {
            return Convert.ToDecimal(ConvToDouble(v));
        }
        public string FormatDeci
        {
            get { return "0.0 "; }
        }
        public uint MaxInc
        {
            get { return 32767; }
        }
        public double Gain
        {
            get { return 1; }
        }
        public bool SetParamCalcul(string n, decimal d)
        {
            return false;
        }
        public bool Signed { get { return false; } }
        public bool LitParamCalcul(string n, ref decimal d)
        {
            return false;
        }
        public void SetParamCalcul(ParamValeur[] t_p)
        {
        }

        private double v_max;
        private int _facteur;
    }
}
