/*
 * Converts a delay profile value to a register increment and back by a linear scale in which
 * angle_max units, fixed at 200, correspond to periode units. ConvToInt computes v*200/periode and
 * ConvToDouble the inverse, and both return 0 for non-positive input. The period can be set and
 * read back under the name PERIODE.
 */
using System;
// calcul de conversion entre valeur de profil et incrément dans les registres 

namespace ep_tbt
{
    public class CalculRetard:ICalculValeur
    {
        // nombre d'unité correspondant a 200° (pour le profil retard)
        private uint angle_max;
        // nombre d'unité correspondant a 360°
        private uint periode;
        public CalculRetard(uint p)
        {
            angle_max = 200;
            periode = p;
        }
        public uint ConvToInt(decimal d)
        {
           return ConvToInt((double)d);
        }
        public uint ConvToInt(double v)
        {
            // With periode 400, a value of 100 gives 200*100/400 = 50. Zero or negative values map
            // to 0 without reaching the division.
            if (v > 0.0)
            {
                double a = angle_max * v;
                a = a / periode;
                return Convert.ToUInt32(a);
            } return 0;
        }
        public double Gain
        {
            get
            {
                return 1.0;
            }
        }
        public double ConvToDouble(uint v_reg)
        {
            // Inverse of ConvToInt: register 50 with periode 400 gives 50*400/200 = 100.
            if (v_reg > 0)
            {
                double a = v_reg * periode;
                a = a / angle_max;
                return a;
            }
            return 0.0;
        }
        public decimal ConvToDecimal(uint v_reg)
        {
            return Convert.ToDecimal(ConvToDouble(v_reg));
        }
        public string FormatDeci
        {
            get 
            {
                return "0. ";
            }
        }
        /// <summary>
        /// The key "PERIODE" sets periode; LitParamCalcul reads the same field back.
        /// </summary>
        public bool SetParamCalcul(string n, decimal d)
        {
            // The key is case-sensitive; any other name leaves periode unchanged.
            if (n == "PERIODE")
            {
                periode = Convert.ToUInt32(d);
                return true;
            }
            else return false;
        }
        public void SetParamCalcul(ParamValeur[] t_p)
        {
            
        }
        public bool LitParamCalcul(string n, ref decimal d)
        {
            if (n == "PERIODE")
            {
                d = Convert.ToDecimal(periode);
                return true;
            }
            else return false;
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
            get
            {
                return false;
            }
        }
    }
}
