/*
 * Models a load curve y = Cc + a·|N| + b·N², where each term is switched on by a bit in an integer
 * mode, and the result is clamped to a [min, max] range. E_Text and Equation describe the enabled
 * terms as text, while CalculY evaluates only the constant, proportional and square terms. SetMode
 * takes a bit index, whereas TestMode takes a mask.
 */
using System;

namespace ep_monitor.courbe
{
    public class CourbeCharge
    {
        double _min;
        double _max;
        /// <summary>
        /// Bit flags: 1 constant, 2 proportional, 4 square, 8 external expression, 16 the J.A term
        /// in E_Text.
        /// </summary>
        int _mode;
        double _cc;
        double _a;
        double _b;
        double _J;
        string _nom;
        string _externe;
        public CourbeCharge(string n, double min, double max)
        {
            _externe = "";
            _nom = n;
            _min = min;
            _max = max;
            _mode = 0;
            _cc = 0.0;
            _a = 0;
            _b = 0;
            _J = 0;
        }
        public EquationText E_Text 
        {
            get
            {
                // Terms are appended in a fixed order, and only when their bit is set; the
                // external expression also needs a non-empty string.
                EquationText r = new EquationText(_nom + " =");
                if (TestMode(8) && !String.IsNullOrEmpty(_externe))
                {
                    r.AjouteExpression(_externe);
                }
                if (TestMode(1))
                {
                    r.AjouteExpression("Cc");
                }
                if (TestMode(2))
                {
                    r.AjouteExpression("a.N");
                }
                if (TestMode(4))
                {
                    r.AjouteExpression("b.N²");
                }
                if (TestMode(16))
                {
                    r.AjouteExpression("J.A");
                }
                r.Finalise();
                return r;
            }
        }
        public string Equation
        {
            get
            {
                string r = _nom + "=";
                // Mode 0 yields "name= 0". A mode whose only bits produce no text here (16, or 8
                // with an empty external string) yields just "name=".
                if (_mode == 0) 
                {
                    r += " 0";
                }
                else
                {
                    // premier records that no term has been written yet, so " + " goes only
                    // between terms: mode 6 gives "P= a.N + b.N²".
                    bool premier = true;
                    if (TestMode(8) && !String.IsNullOrEmpty(_externe))
                    {
                        r += " "+_externe;
                        premier = false;
                    }
                    if (TestMode(1))
                    {
                        if (premier)
                        {
                            premier = false;
                            r += " Cc";
                        }
                        else
                        {
                            r += " + Cc";
                        }
                    }
                    if (TestMode(2))
                    {
                        if (premier)
                        {
                            r += " a.N";
                            premier = false;
                        }
                        else
                        {
                            r += " + a.N";
                        }
                    }
                    if (TestMode(4))
                    {
                        if (premier)
                        {
                            r += " b.N²";
                            premier = false;
                        }
                        else
                        {
                            r += " + b.N²";
                        }
                    }
                }
                return r;
            }
        }
        public string Externe
        {
            get { return _externe; }
            set { _externe = value; }
        }
        public double Constant
        {
            get { return _cc; }
            set { _cc = value; }
        }
        public double Prop
        {
            get { return _a; }
            set { _a = value; }
        }
        public double Carre
        {
            get { return _b; }
            set { _b = value; }
        }
        public int Mode 
        {
            get { return _mode; }
            set { _mode = value; }
        }
        bool TestMode(int m)
        {
            // Any overlap with the mask counts, so a multi-bit mask is true when at least one of
            // its bits is set.
            int v = _mode & m;
            if (v != 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// m is a bit position, not a mask: SetMode(2, true) sets mask 4, the square term.
        /// </summary>
        public void SetMode(int m, bool etat)
        {
            if (etat)
            {
                _mode |= (1 << m);
            }
            else
            {
                int v = (1 << m);
                int r = _mode & v;
                if (r != 0)
                {
                    // The XOR runs only after checking that the bit is set, so clearing never
                    // turns a bit on.
                    _mode ^= v;
                }
            }
        }
        /// <summary>
        /// Example: mode 7, Cc=1, a=2, b=0.5, x=-2 gives 1+4+2=7, which becomes 5 if max is 5. With
        /// mode 0 the sum is 0 and is still clamped, so a positive min is returned.
        /// </summary>
        public double CalculY(double x)
        {
            double res = 0;
            if (TestMode(1))
            {
                res += _cc;
            }
            if (TestMode(2))
            {
                // Math.Abs makes this term depend only on the magnitude of x, matching the even
                // square term.
                res += _a * Math.Abs(x);
            }
            if (TestMode(4))
            {
                res += _b * x * x;
            }
            if (res < _min)
            {
                res = _min;
            }
            else if (res > _max)
            {
                res = _max;
            }
            return res;
        }
    }
}
