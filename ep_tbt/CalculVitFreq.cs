using System;

namespace ep_tbt
{
    /// <summary>
    /// Linear conversion between a register count and a speed or frequency: physical = count *
    /// gain.
    /// </summary>
    public class CalculVitFreq : ICalculValeur
    {
        double _gain;  // gain de conversion valeur->rpm

        public CalculVitFreq(double g)
        {
            _gain = g;
        }

        /// <summary>
        /// conversion d'une donnée physique en un entier non signé à écrire dans le registre ou à afficher à l'opérateur
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public uint ConvToInt(decimal d)
        {
            return this.ConvToInt(Convert.ToDouble(d));
        }

        /// <summary>
        /// Example with gain 0.5: 100.0 gives 200. A gain of zero or below always yields 0 instead
        /// of dividing.
        /// </summary>
        public uint ConvToInt(double v)
        {
            if (_gain > 0)
            {
                double ui = v / _gain;
                // Convert.ToUInt32 rounds to nearest and throws OverflowException on a negative or
                // too large quotient.
                return Convert.ToUInt32(ui);
            }
            else
            {
                return 0; // error !
            }
        }

        public double Gain
        {
            get
            {
                return _gain;
            }
        }

        /// <summary>
        /// conversion d'un entier non signé depuis le registre en une valeur physique
        /// </summary>
        /// <param name="v_reg"></param>
        /// <returns></returns>
        public double ConvToDouble(uint v_reg)
        {
            return v_reg * _gain;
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
                return "0. ";
            }
        }

        /// <summary>
        /// The parameter is stored inverted: gain_freq 250 gives a gain of 1000 / 250 = 4. A zero
        /// value is ignored but still reported as handled.
        /// </summary>
        public bool SetParamCalcul(string n, decimal d)
        {
            if (n == "gain_freq")
            {
                if (d != 0)
                {
                    _gain = 1000 / Convert.ToDouble(d);
                }
                return true;
            }
            return false;
        }

        public void SetParamCalcul(ParamValeur[] t_p)
        {
            foreach (ParamValeur pv in t_p)
            {
                if (pv.Nom == "gain_freq")
                {
                    // As in the single-value overload, a zero Valeur is ignored.
                    double g = Convert.ToDouble(pv.Valeur);
                    if (g != 0)
                        _gain = 1000 / g;
                    break;
                }
            }
        }

        /// <summary>
        /// reéupération d'un paramètre de calcul
        /// </summary>
        /// <param name="n"></param>
        /// <param name="d"></param>
        /// <returns></returns>
        public bool LitParamCalcul(string n, ref decimal d)
        {
            if (n == "gain_freq")
            {
                if (_gain != 0)
                {
                    // Inverse of SetParamCalcul, so reading back gives the gain_freq value that
                    // was set.
                    d = 1000 / Convert.ToDecimal(_gain);
                }
                else
                {
                    d = 0;
                }
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// valeur maximale par défaut
        /// </summary>
        public uint MaxInc
        {
            get
            {
                // Default maximum of 11 bits.
                return 0x7ff;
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
