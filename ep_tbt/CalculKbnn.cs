/*
 * Converts between raw register words and physical values through a squared gain derived from two
 * parameters, codeur and Tev. The parameters are set at construction, by name or from a
 * ParamValeur array, and can be read back by name. Gain is recomputed on every access, so a change
 * takes effect on the next conversion.
 */
using System;

namespace ep_tbt
{
	/// <summary>
	/// Conversion des valeurs pour le Kp lu sur les coeurs des processeurs DSPs
	/// </summary>
	public class CalculKbnn:ICalculValeur
	{
		#region accesseurs
		// double Gain
		public double Gain 
		{
			// Gain is (60 × 200 / (4 × codeur × Tev))². For example, codeur 1000 and Tev 3 give
			// 60/12000 = 0.005, times 200 = 1, squared = 1. If either parameter is 0 the gain
			// stays 1.
			get
			{
                double val = 1;
                if (_tev > 0 && _codeur > 0)
                {
                    val=60;
				    val/=(4*_codeur*_tev );
                    val *= 200; // 200 MHz contenu dans le Tev du DSP
				    val*=val;
                }
				return val;
			}
		}
		#endregion 
		#region methodes

		public uint ConvToInt(decimal d)
		{
			return ConvToInt(Convert.ToDouble(d));
		}
		/// <summary>
		/// Convertie une vitesse en octets, noté %.3f
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		public uint ConvToInt(double v)
		{
			// Convert.ToUInt32 rounds to the nearest integer and throws OverflowException when the
			// quotient is below -0.5 or above uint.MaxValue.
			double d=v/this.Gain;
			
			return Convert.ToUInt32(d);
		}
		
		public double ConvToDouble(uint v_reg)
		{
			return v_reg*Gain;
		}
		public decimal ConvToDecimal(uint v_reg)
		{
			return Convert.ToDecimal(ConvToDouble(v_reg));
		}
		public bool SetParamCalcul(string n,decimal d)
		{
			// Names are matched case-sensitively; an unknown name returns false and changes
			// nothing.
			switch(n)
			{
				case "codeur":
					_codeur=Convert.ToUInt32(d);
					return true;
				case "Tev":
					_tev = Convert.ToUInt32(d);
					return true;
			}
			return false;
		}
	    public void SetParamCalcul(ParamValeur[] t_p)
	    {
	        // Unknown names are ignored, and a name given twice keeps its last value.
	        foreach (ParamValeur pc in t_p)
	        {
	            switch (pc.Nom)
	            {
	                case "codeur":
	                    _codeur = Convert.ToUInt32(pc.Valeur);
	                    break;
	                case "Tev":
	                    _tev = Convert.ToUInt32(pc.Valeur);
	                    break;
	            }
	        }
	    }
		public bool LitParamCalcul(string n,ref decimal d)
		{
			switch(n)
			{
				case "codeur":
					d= Convert.ToDecimal(_codeur) ;
					return true;
				case "Tev":
                    d = Convert.ToDecimal(_tev);
					return true;
			}
			return false;
		}
		#endregion
		#region variables membres
		private uint _codeur;
		private uint _tev;
		#endregion
		#region constructeur
        public CalculKbnn(uint c,uint t)
        {
            _codeur = c;
            _tev = t;
        }
        /// <summary>
        /// codeur and Tev start at 1 and are then read from the parameter array.
        /// </summary>
        public CalculKbnn(ParamValeur[] t_p)
        {
            _codeur = 1;
            _tev = 1;
            SetParamCalcul(t_p);
        }
		#endregion

        #region ICalculValeur Members

        public string FormatDeci
        {
            get { return "0. "; }
        }

        public uint MaxInc
        {
            get
            {
                return 32767;
            }
        }

        public bool Signed
        {
            get { return false; }
        }
        #endregion
    }

}
