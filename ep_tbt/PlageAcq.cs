/*
 * Holds a min/max range for an acquired value and derives from the size of max how many decimals
 * to show, along with a matching format string, a step and a grid interval. Min and Max are string
 * forms in invariant culture, so XML files read the same under any locale, while min and max are
 * the numeric forms used in code. AjustePlage widens the range in steps until a value fits, and
 * TestPlage checks membership inclusively.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;

namespace ep_tbt
{
    public class PlageAcq
    {
        private double _min;
        private double _max;
        // nombre de chiffre après le point
        private int _deci;
        public PlageAcq()
        {
            _min = 0;
            _max = 100.0;
            _deci = 0;
        }
        public PlageAcq(double v_min,double v_max)
        {
            _min = v_min;
            _max = v_max;
            if (Math.Abs(v_max) < 1.0) _deci = 2;
            else if (Math.Abs(v_max) < 10.0) _deci = 1; else _deci = 0;            
        }
        /// <summary>
        /// Two decimals when |max| &lt; 1, one when it is &lt; 10, none otherwise. For example, max
        /// 5 gives 1, so format is "0.0" and pas is 0.1.
        /// </summary>
        private void calcul_deci()
        {
            if (Math.Abs(_max) < 1.0) _deci = 2;
            else if (Math.Abs(_max) < 10.0) _deci = 1; else _deci = 0;            
        }
        public PlageAcq(PlageAcq a)
        {
            _min = a._min;
            _max = a._max;
            _deci = a._deci;
        }
        // non utiliser prévu pour xml
        [XmlElement("Min")]
        public string Min
        {
            get { return _min.ToString(CultureInfo.InvariantCulture); }
            set { _min = double.Parse(value, CultureInfo.InvariantCulture); }
        }
        // non utiliser prévu pour xml
        [XmlElement("Max")]
        public string Max
        {
            get { return _max.ToString(CultureInfo.InvariantCulture); }
            // Only the max setters recompute the decimals. XmlSerializer assigns elements in
            // document order and writes Deci after Max, so a stored Deci overrides the computed
            // one on load.
            set { _max =double.Parse(value,CultureInfo.InvariantCulture);calcul_deci(); }
        }
        [XmlElement("Deci")]
        public int Deci
        {
            get { return _deci; }
            set { _deci = value; }
        }
        [XmlIgnore]
        public double min
        {
            get
            {
                return _min;
            }
            set
            {
                _min = value;
            }
        }
        [XmlIgnore]
        public double max
        {
            get { return _max; }
            set { _max = value; calcul_deci();}
        }
        [XmlIgnore]
        public string f_deci
        {
            get 
            { 
                // With 2 decimals format is "0.00" and this yields "{0:0.00}".
                return "{0:"+format+"}";
            }
        }
        // cadre pouvoir afficher le nombre de chiffre corrrespondant
        [XmlIgnore]
        public string format
        {
            get 
            {
                string s = "0.";
                for (int i = 0; i < _deci; i++)
                    s += "0";
                return s;
            }
        }
        [XmlIgnore]
        public double pas
        {
            get 
            { 
                return Math.Pow(10.0,(- _deci));
            }
        }
        // pas d'échelle pour reticule
        [XmlIgnore]
        public double Interval
        {
            get 
            {
                double dif = Math.Abs(_max-_min);
                // Eight grid divisions: min 0 and max 100 give an interval of 12.5.
                return dif/8.0;
            }
        }
        public void AjustePlage(double v)
        {
            // The step is a fifth of |max|, or 1 when max is 0. With max 100 and v 230, max grows
            // by 20 up to 240. The same step lowers min, and decimals are not recomputed here.
            double at = Math.Abs(_max) / 5.0;
            if (at == 0.0) at = 1.0;
            while (v>_max) _max+=at;
            while(v<_min) _min-=at;
        }
        public bool TestPlage(double v)
        {
            if (v >= _min && v <= _max) return true;
            return false;
        }
    }
}
