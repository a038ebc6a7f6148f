/*
 * Converts in both directions between a percentage and a register count whose full scale is max,
 * 255 unless given. It also reports the gain and display format for that scale, and has no
 * settable calculation parameters.
 */
using System;
using System.Xml.Serialization;


namespace ep_tbt
{
    public class CalculPourcent : ICalculValeur
    {
        private int max;

        public CalculPourcent(int m = 255)
        {
            max = m;
        }

        public uint ConvToInt(decimal d)
        {
            return ConvToInt(Convert.ToDouble(d));
        }

        public uint ConvToInt(double v)
        {
            // Multiplies before dividing: 50% with max 255 gives 127.5, which Convert.ToUInt32
            // rounds to the even 128. A result below -0.5 throws OverflowException.
            double d = v * max;
            d /= 100;
            return Convert.ToUInt32(d);
        }

        public double ConvToDouble(uint v_reg)
        {
            // The inverse: 128 gives 12800 / 255 = 50.196%.
            double d = Convert.ToDouble(v_reg) * 100;
            d /= max;
            return d;
        }

        public double Gain
        {
            get
            {
                return 100d / max;
            }
        }

        public decimal ConvToDecimal(uint v_reg)
        {
            return Convert.ToDecimal(ConvToDouble(v_reg));
        }

        public string FormatDeci
        {
            get
            {
                // Scales above 255 counts display two decimals; smaller scales display one.
                if (max > 255)
                {
                    return "0.00";
                }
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

        public bool LitParamCalcul(string n, ref decimal d)
        {
            return false;
        }

        public uint MaxInc
        {
            get {return 0xff;}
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
