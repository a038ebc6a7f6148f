using System;

namespace ep_tbt
{
	/// <summary>
	/// Classe Calcul Acquisition mesure du FPGA
	/// </summary>
    class CalculAdcFpga : ICalculValeur
    {
        private const int valeur_max = 0x7FF;  // valeur maximale acceptable
        /// <summary>
        /// Offset added on write and removed on read for unsigned measurements, centering the range
        /// on zero.
        /// </summary>
        private const double decalage = 1024;  // 2^10 en convention deux
        private double gain;     // gain de conversion
        private bool signed;     // true : valeur signée sinon non signée
        private bool calcul;    // false variable Mesure (transformation par tableau ou sensibilité capteur) sinon variable de calcul

		/// <summary>
		/// constructeur
		/// </summary>
		/// <param name="g">gain de conversion</param>
		/// <param name="s">signé true ou ne signé false</param>
		public CalculAdcFpga(double g, bool s, ep_tbt.EpValeur.TypeValeur t_v = ep_tbt.EpValeur.TypeValeur.Mesure)
        {
            signed = s;
            gain = g;
            if (t_v == ep_tbt.EpValeur.TypeValeur.Calcul)
                calcul = true;
            else
                calcul = false;
        }

        public CalculAdcFpga(double g,bool s,bool cal)
        {
            signed = s;
            gain = g;
            calcul = cal;
        }


        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }

        public uint ConvToInt(double v)
        {
            // Example with gain 10: 5.0 gives 5 * 2047 / 10 + 1024 = 2047.5, rounded to 2048.
            // Results below zero make Convert.ToUInt32 throw.
            double ui = v * valeur_max / gain;
            ui += decalage;
            return Convert.ToUInt32(ui);
        }

        /// <summary>
        /// conversion d'un entier non signé depuis le registre en une valeur physique
        /// </summary>
        /// <param name="v_reg"></param>
        /// <returns></returns>
        public double ConvToDouble(uint v_reg)
        {
            double v_r = 0;
            // cas d'une variable calcul
            if (calcul)
            {
                int v_s = (int)v_reg;
                // cas du signe
                if (signed)
                    v_s -= 1024;
                v_r = Convert.ToDouble(v_s);
            }
            else if (!signed)
            {
                v_r = Convert.ToDouble(v_reg);
                // on retire le decalage pour avoir une valeur comprise entre -1024 et 1023
                v_r -= decalage;
            }
            else
            {
                int v_s = Convert.ToInt32(v_reg);
                // Bit 11 marks a negative sample in the signed measurement encoding.
                if ((v_s & 0x800) == 0x800)
                {
                    // Subtracts 0xFFF rather than 0x1000, so 0xFFF reads as 0 and 0x800 as -2047.
                    v_s -= 0xFFF;
                }
                v_r = Convert.ToDouble(v_s);
            }
            // Every branch is then scaled by gain / 2047.
            v_r *= gain;
            v_r /= valeur_max;
            return v_r;
        }

        public double Gain
        {
            get
            {
                return gain;
            }
        }

        public decimal ConvToDecimal(uint v_reg)
        {
            return Convert.ToDecimal(this.ConvToDouble(v_reg));
        }

        /// <summary>
        /// chaine de caractère pour le formatage du decimal à l'affichage
        /// </summary>
        public string FormatDeci
        {
            get
            {
                return "0.00";

            }
        }

        /// <summary>
        /// This conversion has no adjustable parameter, so every name is refused.
        /// </summary>
        public bool SetParamCalcul(string n, decimal d)
        {
            
            return false;
        }

        public void SetParamCalcul(ParamValeur[] t_p)
        {

        }


        /// <summary>
        /// reéupération d'un paramètre de calcul
        /// </summary>
        /// <param name="n"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        public bool LitParamCalcul(string n, ref decimal d)
        {          
                return false;
        }

        /// <summary>
        /// valeur maximale par défaut
        /// </summary>
        public uint MaxInc
        {
            get
            {
                return valeur_max;
            }
        }

        public bool Signed
        {
            get
            {
                return signed;
            }
        }


    }
}
