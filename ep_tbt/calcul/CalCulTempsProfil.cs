using System;
using System.Windows.Forms;

namespace ep_tbt.calcul {
    /// <summary>
    /// Class gérant le calcul des valeurs de temps pour les profils digitaux
    /// </summary>
    internal class CalCulTempsProfil : ICalculValeur {
        /// <summary>
        /// The time unit is a multiplier of the hundredth-of-a-second base, and it is 1 by default.
        /// </summary>
        private Int32 _te;

        public CalCulTempsProfil() {
            _te = 1;
        }

        public CalCulTempsProfil(int t) {
            _te = t;
        }

        private const int div = 100;

        public UInt32 ConvToInt(decimal d) {
            return ConvToInt(System.Convert.ToDouble(d));
        }

        public UInt32 ConvToInt(double d) {
            // One count is _te hundredths of a second. With _te = 10, 2.5 s gives 2.5 * (100 / 10)
            // = 25 counts. Rounding is to nearest, and a negative or oversized result throws
            // OverflowException.
            double a = d * (div / (double)_te);

            return System.Convert.ToUInt32(a);
        }

        public double ConvToDouble(UInt32 v) {
            double a = v;

            // This is the inverse of ConvToInt, so 25 counts with _te = 10 gives 2.5 s.
            a *= _te;
            a /= div;

            return a;
        }

        public decimal ConvToDecimal(UInt32 v) {
            return System.Convert.ToDecimal(ConvToDouble(v));
        }

        // les mots de formatage pour l'affichage décimal des nombres
        public string FormatDeci { get { return "0.0"; } }

        // les limites des valeurs
        public UInt32 MaxInc { get { return 0xffff; } }

        // Le gain pour convertir les Valeurs des grandeurs en une tension qui sera mesurable par l'ADC
        public double Gain {
            get {
                // The gain shrinks as the time unit grows, so _te = 10 gives 100.
                return 1000.0 / _te;
            }
        }

        // Le type de grandeur convertie, true si la valeur peut être négative
        public bool Signed { get { return false; } }

        // les paramètres de calcul en cas de saturation
        public bool SetParamCalcul(String n, decimal d) {
            return false;
        }

        public bool LitParamCalcul(String n, ref decimal d) {
            return false;
        }

        public void SetParamCalcul(ParamValeur[] t_p) {
        }
    }
}
