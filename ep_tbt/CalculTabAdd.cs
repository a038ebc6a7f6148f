/*
 * Builds a time-based curve from one or two sample arrays, combining them point by point with the
 * operation named in the first ';'-separated field of the parameter string. Calcul stores the
 * sampling period taken from the frequency, clears and rebuilds the point list, and gives each
 * point X = index × period, scaled to the chosen time unit. TabPoint and Xmax then read that
 * stored list. SetUniteTemps changes the scale used by later Calcul and Xmax calls, while points
 * already computed keep their old X values.
 */
using System;
using System.Collections;
using ZedGraph;
namespace ep_tbt
{
    public class CalculTabAdd : ICalculTab
    {
        ArrayList a_point;
        string param;
        string unite_t;
        /// <summary>
        /// Sampling period in seconds; it stays at 1 until Calcul gets a non-zero frequency, and
        /// afterwards keeps the last one given.
        /// </summary>
        double te;

        /// <summary>
        /// constructeur
        /// </summary>
        /// <param name="p">param calcul</param>
        public CalculTabAdd(string p)
        {
            param = p;
            unite_t = "ms";
            te = 1;
            a_point = new ArrayList();
        }

        /// <summary>
        /// retourne les parametres decodés
        /// </summary>
        string[] TabParam
        {
            get
            {
                // Split again on every read, so a new string set through Param takes effect at the
                // next Calcul.
                return param.Split(';');
            }
        }

        /// <summary>
        /// pour change les parametres de calcul
        /// </summary>
        public string Param
        {
            set { param = value; }
        }
        double FacteurUniteTemps
        {
            get
            {
                // Converts seconds to the display unit: "ms" gives 1000, "µs" gives 1000000, and
                // any other text gives 1.
                switch (unite_t)
                {
                    case "ms":
                        return 1000;
                    case "µs":
                        return 1000000;
                    default:
                        break;
                }
                return 1;
            }
        }

        #region ICalculTab Membres

        public void SetUniteTemps(string s_u)
        {
            unite_t = s_u;
        }

        /// <summary>
        /// texte unite x
        /// </summary>
        public string UniteX
        {
            get
            {
                return unite_t;
            }
        }

        /// <summary>
        /// l'axe x est il base de temps
        /// </summary>
        public bool IsUniteXTime
        {
            get { return true; }
        }

        /// <summary>
        /// valeur maximum de l'axe x
        /// </summary>
        public double Xmax
        {
            get 
            {

                // Total duration of the last curve in the current unit, e.g. 256 points at 10000
                // Hz in ms: 1000 × 256 × 0.0001 = 25.6.
                return FacteurUniteTemps*a_point.Count * te;
            }
        }

        /// <summary>
        /// points de la voie
        /// </summary>
        public PointPairList TabPoint
        {
            get
            {
                PointPairList pp = new PointPairList();
                // A new list is built on each read, so callers can add or remove entries without
                // changing the stored curve.
                foreach (PointPair vt in a_point)
                {
                    pp.Add(vt);
                }
                return pp;
            }
        }

        /// <summary>
        /// fonction de calcul
        /// </summary>
        /// <param name="a_pt">tableau de points en entree</param>
        /// <param name="fe">frequence d'echantillonage</param>
        public void Calcul(ArrayList a_pt, uint fe)
        {

            // A zero frequency keeps the previous period instead of dividing by zero.
            if (fe > 0)
            {
                te = 1.0 / Convert.ToDouble(fe);
            }
            // With one input only "A²" gives values; any other operation yields a flat zero curve
            // of the same length.
            if (a_pt.Count == 1)
            {
                double[] tab_d = a_pt[0] as double[];
                a_point.Clear();
                for (int i = 0; i < tab_d.Length; i++)
                {
                    PointPair pt = new PointPair();

                    pt.X = FacteurUniteTemps*te * i;
                    switch (TabParam[0])
                    {
                        case "A²":
                            pt.Y = tab_d[i] * tab_d[i];
                            break;
                        default:
                            pt.Y = 0;
                            break;
                    }
                    a_point.Add(pt);
                }
            }
            // With two inputs the length comes from the first array, so the second must be at
            // least as long. Any input count other than one or two leaves the previous points
            // untouched.
            if (a_pt.Count == 2)
            {
                double[] a = a_pt[0] as double[];
                double[] b = a_pt[1] as double[];
                a_point.Clear();
                for (int i = 0; i < a.Length; i++)
                {
                    PointPair pt = new PointPair();

                    // Example: at 1000 Hz in ms, point 3 gets X = 1000 × 0.001 × 3 = 3.
                    pt.X = FacteurUniteTemps*te * i;
                    switch (TabParam[0])
                    {
                        case "A+B":
                            pt.Y = a[i] + b[i];
                            break;
                        case "A-B":
                            pt.Y = a[i] - b[i];
                            break;
                        case "A*B":
                            pt.Y = a[i] * b[i];
                            break;
                        default:
                            pt.Y = 0;
                            break;
                    }
                    a_point.Add(pt);
                }
            }
        }

        public string ParamCalcul
        {
            get
            {
                // Addition curves report no extra calculation details.
                return "";
            }
        }
        #endregion
    }
}
