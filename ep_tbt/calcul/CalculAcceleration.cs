/*
 * Converts signed values to and from register counts with Gain = 1000/(4*codeur*Te*Te), set
 * through named parameters codeur, Te and Div. With the defaults of 1, the gain is 250.
 */
using System;

namespace ep_tbt.calcul
{
  //==================================================================
	
		public class CalculAcceleration :ICalculValeur {

			private int _codeur;
			private int _te;
			private int _div=1;

			public CalculAcceleration() {
				_codeur=1;
				_te=1;
			}

	  //--------------------------
			public uint ConvToInt(decimal d){
				return ConvToInt(Convert.ToDouble(d));
			}

	  //--------------------------
			public uint ConvToInt(double d) {
				// Signed, like ConvToDouble: a negative value is stored in two's complement.
				double v = d / Gain;
				// With the defaults, 500 gives 2 and -250 gives -1, which is stored as 0xFFFFFFFF.
				return (uint)Convert.ToInt32(v);
			}

	  //--------------------------
			public double ConvToDouble(uint v){
				// The count is reinterpreted as a signed int, so 0xFFFFFFFF reads back as -1*250 =
				// -250; Div only divides here, so with Div 2 a count of 4 reads 500.
				int i_v=(int)v;
				return (i_v*Gain)/_div;
			}

	  //--------------------------
			public decimal ConvToDecimal(uint v){
				return Convert.ToDecimal(ConvToDouble(v));
			}

	  //--------------------------
			public string FormatDeci {
				get { return "0. "; }
			}

	  //--------------------------
			public uint MaxInc {
				get { return 65535; }
			}

	  //--------------------------
			public double Gain {
				// The denominator is an int product; a zero codeur or Te makes the gain infinite.
				get { return 1000.0 / (4*_codeur*_te*_te); }
			}

	  //--------------------------
			public bool Signed {
				get { return true; }
			}

			/// <summary>
			/// Names are case-sensitive, and Convert.ToInt32 rounds a decimal such as 2.5 to the
			/// even 2.
			/// </summary>
			public bool SetParamCalcul(string n,decimal d) {
				switch (n) {
					case "codeur":
						_codeur = Convert.ToInt32(d);
						return true;
					case "Te":
						_te = Convert.ToInt32(d);
						return true;
					case "Div":
						_div = Convert.ToInt32(d);
						return true;
					default:
						break;
				}
				return false;
			}
	  //--------------------------
			public bool LitParamCalcul(string n,ref decimal d) {return false;}

	  //--------------------------
			public void SetParamCalcul(ParamValeur[] t_p) {

				// Values are parsed with the current culture, and unknown names are ignored.
				for(int i=0;i<t_p.Length;i++) {
					switch (t_p[i].Nom) {
						
						case "codeur":
							_codeur = Convert.ToInt32(t_p[i].Valeur);
							break;
						case "Te":
							_te = Convert.ToInt32(t_p[i].Valeur);
							break;
						case "Div":
							_div = Convert.ToInt32(t_p[i].Valeur);
							break;
					}
				}
			}
	//=======================================fin de classe=========
		}
  //==================================================================
}//==================================================================
