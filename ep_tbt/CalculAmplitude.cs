using System;

namespace ep_tbt
{
	/// <summary>
	/// Conversion en pourcentage d'un entier non signé en fonction du codage en nombre de bit
	/// </summary>
	class CalculAmplitude : ICalculValeur
	{
		uint v_max;

		public CalculAmplitude(RegistreEp.type_param t)
		{
			switch(t)
			{
                case RegistreEp.type_param.ENTIER_8:
					v_max = 255;
					break;
                case RegistreEp.type_param.ENTIER_9:
					v_max = 511;
					break;
                case RegistreEp.type_param.ENTIER_12:
					// Every width uses 2^n - 1, the largest value its register holds.
					v_max = 4095;
					break;
                case RegistreEp.type_param.ENTIER_16:
					v_max = 65535;
					break;
                case RegistreEp.type_param.ENTIER_32:
					v_max = uint.MaxValue;
					break;
				default:
					// Unknown types use a full scale of 1, so 1 % writes 0.01 and rounds to 0.
					v_max = 1;
					break;
			}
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

		public uint ConvToInt(double v)
		{
		    double v_i = v;
		    v_i *= v_max;
		    v_i /= 100;
		    // Example with 8 bits: 50.0 % gives 50 * 255 / 100 = 127.5, rounded to 128.
		    return Convert.ToUInt32(v_i);
		}

		public double Gain
		{
			get
			{
                return 100.0 / v_max;
			}
		}

		/// <summary>
		/// conversion d'un entier non signé depuis le registre en une valeur physique
		/// </summary>
		/// <param name="v_reg"></param>
		/// <returns></returns>
		public double ConvToDouble(uint v_reg)
		{
		    // Computed in double, so a 32-bit register value does not wrap.
		    double v_d = 100.0 * v_reg;
		    v_d /= v_max;
		    return v_d;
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
                // Wider registers get three decimals because each count is a smaller percentage.
                if (v_max > 255)
					return "0.000";
				else
					return "0.0 ";
			}
		}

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
				return v_max;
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
