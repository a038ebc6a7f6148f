/*
 * Holds one chart axis: its bounds, unit and number of divisions. AdJust widens the bounds to the
 * next round step, keeping 0 as the lower bound when min is 0 and making the axis symmetric around
 * 0 otherwise. Interval and Format are derived from the resulting range.
 */
using System;

namespace ep_tbt.Profil
{
    public class Axe
    {
        double _min, _max;
        string _unite;
        int _div;
        public Axe()
        {
            _min = 0;
            _max=100;
            _unite = "%";
            _div = 4;
        }
        public Axe(Axe a)
        {
            _min=a._min;
            _max=a._max;
            _unite = a._unite;
            _div = a._div;
        }
        public Axe(string u,double min,double max,int d=4)
        {
            _unite = u;
            _min = min;
            _max = max;
            _div = d;
        }
        /// <summary>
        /// Picks a step by magnitude (0.1 below 1, 0.5 below 10, 5 below 100, 50 below 1000, else
        /// 500) and adds it until the sum exceeds v, giving the next multiple strictly above v. For
        /// example, 37 gives 40 and 40 gives 45. A negative v returns 0.
        /// </summary>
        double RecherchePas(double v)
        {
            double o = 0;
            double c = 0;
            if (v < 1)
                c = 0.1;
            else if (v < 10)
                c = 0.5;
            else if (v < 100)
                c = 5;
            else if (v < 1000)
                c = 50;
            else
                c = 500;
            while (o <= v)
            {
                o += c;
            }
            return o;
        }
        /// <summary>
        /// Ajuste les valeurs d'axe en fonction des points stockes
        /// </summary>
        public void AdJust()
        {
            double v=_max;
            if (_min == 0)
            {
                _max = RecherchePas(v);
            }
            else
            {
                // With a non-zero min, the bounds become plus and minus the step above the larger
                // of max and -min; for example, min -30 and max 20 give -35 and 35. A positive min
                // also ends up negative.
                if (-_min == _max)
                {
                    _max = RecherchePas(_max);
                    _min = -_max;
                }
                else
                {
                    double p = -_min;
                    if (p > v)
                        v = p;
                    _max = RecherchePas(v);
                    _min = -_max;
                }
            }
        }
        /// <summary>
        /// Dimensionne l'échelle en fonction des valeurs min et max
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void AdJust(double min, double max)
        {
            double v = max;
            if (min == 0)
            {
                // Same rounding as AdJust(), but taken from the arguments instead of the stored
                // bounds.
                _min = 0;
                _max = RecherchePas(v);
            }
            else
            {
                if (-min == max)
                {
                    _max = RecherchePas(max);
                    _min = -_max;
                }
                else
                {
                    double p = -min;
                    if (p > v)
                        v = p;
                    _max = RecherchePas(v);
                    _min = -_max;
                }
            }
        }
        /// <summary>
        /// Nombre de division
        /// </summary>
        public int Div
        {
            set { _div = value; }
            get { return _div; }
        }
        /// <summary>
        /// Valeur de l'intervale entre divisions
        /// </summary>
        public double Interval
        {
            // This is a double division, so with 0 divisions the result is infinity rather than an
            // exception; the default 0 to 100 with 4 divisions gives 25.
            get { return Range/_div; }
        }
        /// <summary>
        /// Unité de l'axe
        /// </summary>
        public string Unite
        {
            get { return _unite; }
            set { _unite = value; }
        }
        /// <summary>
        /// Valeur min pour l'axe
        /// </summary>
        public double Min
        {
            get { return _min; }
            set { _min = value; } 
        }
        /// <summary>
        /// Valeur Maximum pour l'axe
        /// </summary>
        public double Max
        {
            get { return _max; }
            set { _max = value; } 
        }
        /// <summary>
        /// étendu entre le min et le max
        /// </summary>
        public double Range
        {
            get { return _max - _min; }
        }

        public string Format
        {
            get
            {
                // Fewer decimals as the range grows: a range of 5 gets two, 50 gets one, and 100
                // or more gets none.
                if (Range < 10)
                    return "{0.00}";
                else if (Range < 100)
                    return "{0.0}";
                return "{0.}";
            }
        }

    }
}
