using System;

namespace ep_tbt
{
    /// <summary>
    /// conversion du facteur de division vers la fréquence et inverse
    /// </summary>
    class CalculFreqRedresseur : ICalculValeur
    {
        const double f_osc = 50000000.0; // frréquence de l'oscillateur
        public uint div;

        public CalculFreqRedresseur(uint d)
        {
            div = d;
        }

        /// <summary>
        /// conversion d'une donnée physique en un entier non signé à écrire dans le registre ou à afficher à l'opérateur
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }

        public uint ConvToInt(double v)
        {
            double di;
            uint rep = 0;           
            // A zero frequency or divider returns 0 instead of dividing by zero.
            if (v > 0 && div > 0)
            {
                // Inverse of ConvToDouble, with the same divider term 2^31 / (div * 256). Example
                // with div 6710 and 50.0: 50000000 / (4 * 50 * 1250.2) = 200.
                di = f_osc / ((4 * v) * (2147483648.0 / Convert.ToDouble(div << 8)));
                rep = Convert.ToUInt32(di);
            }
            return rep;
        }

        public double Gain
        {
            get
            {
                return 1;
            }
        }

        public decimal ConvToDecimal(uint v_reg)
        {
            return Convert.ToDecimal(this.ConvToDouble(v_reg));
        }

        /// <summary>
        /// conversion d'un entier non signé depuis le registre en une valeur physique
        /// </summary>
        /// <param name="v_reg"></param>
        /// <returns></returns>
        public double ConvToDouble(uint v_reg)
        {
            double di = 0;
            if (v_reg > 0 && div > 0)
            {
                // Shifting div by 8 overflows a uint once div reaches 2^24. Example with div 1:
                // 2^31 / 256 = 8388608.
                di = 2147483648.0 / Convert.ToDouble(div << 8);
                di = f_osc / ((4 * di) * v_reg);
            }
            return di;
        }

        /// <summary>
        /// chaine de caractère pour le formatage du decimal à l'affichage
        /// </summary>
        public string FormatDeci
        {
            get
            {
                return "0. ";
            }
        }

        public bool SetParamCalcul(string n, decimal d)
        {
            if (n == "DIV")
            {
                // Convert.ToUInt32 rounds the decimal and throws on a negative value.
                div = Convert.ToUInt32(d);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The array overload leaves div unchanged; only "DIV" through the single-value overload
        /// changes it.
        /// </summary>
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
            if (n == "DIV")
            {
                d = Convert.ToDecimal(div);
                return true;
            }
            return false;
        }

        /// <summary>
        /// valeur maximale par défaut
        /// </summary>
        public uint MaxInc
        {
            get
            {
                return 0x7fff;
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
