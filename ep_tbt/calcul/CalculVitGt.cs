/*
 * Converts a signed value to an unsigned raw count centred on 2047 and back, using a fixed full
 * scale of 133 and an adjustable gain_GT factor that the parameter methods read and set by that
 * name.
 */
using System;

namespace ep_tbt.calcul
{
    class CalculVitGt : ICalculValeur
    {
        private const double decalage = 2047;

        double gain=133;
        /// <summary>
        /// gain vitesse_gt
        /// </summary>
        double g_gt = 1;

        public CalculVitGt(double g)
        {
            g_gt = g;
        }
        #region conv

        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }

        /// <summary>
        /// Raw = d·g/133·2047 + 2047; e.g. d = 66.5 with gain 1 gives 3070.5, which
        /// Convert.ToUInt32 rounds to the even 3070. Values below −133/g give a negative result,
        /// for which Convert.ToUInt32 throws OverflowException.
        /// </summary>
        public uint ConvToInt(double d)
        {
            double v = d * g_gt;
            v /= gain;
            v *= decalage;
            v += decalage;
            return Convert.ToUInt32(v);
        }

        public double ConvToDouble(uint v)
        {
            // Inverse mapping, e.g. raw 3070 with gain 1 gives (3070−2047)/2047·133 ≈ 66.47.
            double d = Convert.ToDouble(v);
            d -= decalage;
            d /= decalage;
            d *= gain;
            // With a zero gain the division is skipped, so the result is not scaled by the gain.
            if (g_gt != 0)
            {
                d /= g_gt;
            }
            return d;
        }
        public decimal ConvToDecimal(uint v)
        {
            return Convert.ToDecimal(ConvToDouble(v));
        }
        #endregion

        #region membres

        public string FormatDeci
        {
            get
            {
                return "0.0 ";
            }
        }

        public uint MaxInc
        {
            get
            {
                return 2047u;
            }
        }

        public double Gain
        {
            get { return g_gt; }
        }

        public bool Signed
        {
            get { return true; }
        }

        public bool SetParamCalcul(string n, decimal d)
        {
            switch (n)
            {
                case "gain_GT":
                    g_gt = Convert.ToDouble(d);
                    return true;
            }
            return false;
        }

        public bool LitParamCalcul(string n, ref decimal d)
        {
            switch (n)
            {
                case "gain_GT":
                    d = Convert.ToDecimal(g_gt);
                    return true;
            }
            return false;
        }

        public void SetParamCalcul(ParamValeur[] t_p)
        {
            // Parameters with other names are ignored, and a later gain_GT entry overrides an
            // earlier one.
            foreach (ParamValeur pv in t_p)
            {
                switch (pv.Nom)
                {
                    case "gain_GT":
                        g_gt = Convert.ToDouble(pv.Valeur);
                        break;
                }
            }
        }

        #endregion
    }
}
