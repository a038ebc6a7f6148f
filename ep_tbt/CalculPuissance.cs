/*
 * Converts between a power register's increments and watts through one gain computed from
 * CoupleMax and modePRF. Every conversion reads Gain afresh, so a parameter change applies from
 * the next call on. Parameters are set one at a time by name or from a ParamValeur array, and
 * LitParamCalcul reads them back.
 */
using System;
using System.Globalization;

namespace ep_tbt
{
    /// <summary>
    /// Puissance : [W] = (val_num / CoupleMax) * (0.43633 / modePRF), CoupleMax 226.8 et modePRF
    /// 1 par défaut.
    /// </summary>
    public class CalculPuissance : ICalculValeur
    {
        private double _couple_max = 226.8;
        private double _g_v = 0.43633;
        private double _mode_prf = 1;

        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }
        public uint ConvToInt(double v)
        {
            // Convert.ToUInt32 rounds to the nearest integer and throws OverflowException for
            // negative or too-large results. With the defaults, Gain = 0.43633 / 226.8 ≈
            // 0.0019239, so 1 W gives 519.8, rounded to 520.
            return Convert.ToUInt32(v / Gain);
        }
        public double ConvToDouble(uint v_reg)
        {
            // The cast reads the register as a signed int (wrapping in an unchecked context): 520
            // gives 520 × 0.0019239 ≈ 1.0004 W.
            int i = (int)v_reg;
            return i * Gain;
        }
        public decimal ConvToDecimal(uint v_reg)
        {
            return Convert.ToDecimal(ConvToDouble(v_reg));
        }
        public double Gain
        {
            get { return _g_v / (_couple_max * _mode_prf); }
        }
        public string FormatDeci { get { return "0.0 "; } }
        public bool SetParamCalcul(string n, decimal d)
        {
            switch (n)
            {
                case "CoupleMax":
                    _couple_max = Convert.ToDouble(d);
                    return true;
                case "modePRF":
                    _mode_prf = Convert.ToDouble(d);
                    return true;
            }
            return false;
        }
        public void SetParamCalcul(ParamValeur[] t_p)
        {
            foreach (ParamValeur pv in t_p)
            {
                // Values are parsed with the invariant culture, so "226.8" reads the same under
                // any locale. Unknown names are skipped. A malformed value throws FormatException,
                // which stops the loop with the earlier parameters already applied.
                SetParamCalcul(pv.Nom, decimal.Parse(pv.Valeur, CultureInfo.InvariantCulture));
            }
        }
        public bool LitParamCalcul(string n, ref decimal d)
        {
            switch (n)
            {
                case "CoupleMax":
                    d = Convert.ToDecimal(_couple_max);
                    return true;
                case "modePRF":
                    d = Convert.ToDecimal(_mode_prf);
                    return true;
            }
            return false;
        }
        public uint MaxInc { get { return 32767; } }
        public bool Signed { get { return false; } }
    }
}
