/*
 * Converts between a current value and a register count as count = value × 0.13587 + 2047, and
 * back again by the inverse. It accepts no parameters, so both SetParamCalcul calls do nothing and
 * LitParamCalcul returns false.
 */
using System;

namespace ep_tbt
{
    internal class CalculIexi : ICalculValeur
    {
        const double gain_c = 0.13587f;
        const double decalage = 2047;
        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }
        public uint ConvToInt(double v)
        {
            // A value of 100 gives 13.587 + 2047 = 2060.587, which Convert.ToUInt32 rounds to
            // 2061. Values under about −15070 produce a result below −0.5 and throw
            // OverflowException.
            double v_temp = v * gain_c;
            v_temp += decalage;
            return Convert.ToUInt32(v_temp);
        }
        public double ConvToDouble(uint v_reg)
        {
            double v_temp = Convert.ToDouble(v_reg);
            v_temp -= decalage;
            v_temp /= gain_c;
            return v_temp;            
        }
        public decimal ConvToDecimal(uint v_reg)
        {
            return Convert.ToDecimal(ConvToDouble(v_reg));
        }
        public string  FormatDeci
        {
            get { return "0. "; }
        }
        public double Gain
        {
            get { return 1 / gain_c; }
        }
        public bool SetParamCalcul(string n, decimal d)
        {
            return false;
        }
        public void SetParamCalcul(ParamValeur[] t_p)
        {
        }
        public bool LitParamCalcul(string n, ref decimal d)
        {
            return false;
        }
        public uint MaxInc { get { return 2047; } }
        public bool Signed { get { return false; } }
    }
}
