using System;

namespace ep_tbt.calcul
{
	/// <summary>
	///  calcul de convertion tension -> température en K° pour le CTN
	/// </summary>
	public class CalculTempPTC : ICalculValeur
	{

		public CalculTempPTC()
		{
		}

		public uint ConvToInt(decimal d)
		{
			return 0;
		}

		public uint ConvToInt(double d)
		{
			return 0;
		}

		public double ConvToDouble(uint v)
		{
			double x = v;
		    // Count to volts on a 12-bit converter with a 3.3 V range.
		    x *= 3.3f;
		    x /= 4095.0;  // 12 bits de conversion
		    x /= 8; // amplification 3300/400 : tension CTN en bornes de la résistance du sous ensemble
		    // Divider ratio from 5 V; a count of 0 gives an infinite ratio and then an infinite
		    // logarithm.
		    x = 5 / x - 1;
		    x *= 10; // R20 10kohms de reference
		    x /= 5000; // résistance CTN à 0°
		    // Beta equation: 1/T = 1/T0 + ln(R/R0) / B, with B = 3340 and 1/T0 = 0.0033557.
		    x = Math.Log(x) / 3340;  // 1/constante CTN
		    x += 0.0033557;  // 1/constante température à 0°
		    // Gives a result in °C, using 273 rather than 273.15. Example: when R equals R0,
		    // 1/0.0033557 - 273 gives about 25 °C.
		    x = 1 / x - 273; // en °C
		    return x;
		}

		public decimal ConvToDecimal(uint v)
		{
            return Convert.ToDecimal(ConvToDouble(v));
		}

		public string FormatDeci
		{
			get
			{
				return "0. ";
			}
		}

		public uint MaxInc
		{
			get
			{
				return 4095;
			}
		}

		public double Gain
		{
			get
			{
				return 1;
			}
		}

		public bool Signed
		{
			get
			{
				return false;
			}
		}

		public bool SetParamCalcul(string n, decimal d)
		{
			return false;
		}

		public bool LitParamCalcul(string n, ref decimal d)
		{
			return false;
		}

		public void SetParamCalcul(ParamValeur[] t_p)
		{
		}
	}
}
