using System;
using System.Xml.Serialization;
using System.Collections;
using ZedGraph;

using ep_tbt;

namespace ep_tbt.calcul
{
    class CalculMG : ICalculTab
    {
        ArrayList a_point;
        string param;

        string unite_t;
        /// <summary>
        /// change l'unité de temps pour l'affichage
        /// </summary>
        /// <param name="s_u"></param>
        public void SetUniteTemps(string s_u)
        {
            unite_t = s_u;
        }

        double te;
        int nb_point;

        string[] TabParam
        {
            get { return param.Split(';'); }
        }

        /// <summary>
        /// Nb point is only read when the parameter string has exactly three ';'-separated parts
        /// and the third is "Nb point=N"; otherwise the previous value is kept.
        /// </summary>
        void UpdateParam()
        {
            if (TabParam.Length == 3)
            {
                string[] t_s = TabParam[2].Split('=');
                if (t_s.Length == 2)
                {
                    if (t_s[0] == "Nb point")
                    {
                        // Throws FormatException if N is not an integer.
                        nb_point = Convert.ToInt32(t_s[1]);
                    }
                }
            }
        }
        public string Param
        {
            set
            {
                param = value;
                UpdateParam();
            }
        }
        /// <summary>
        /// Calcul pour les tabeaux de points
        /// </summary>
        public CalculMG(string p)
        {
            a_point = new ArrayList();
            this.unite_t="ms";
            te = 1;
            param = p;
            nb_point = 10;
            UpdateParam();
        }
        /// <summary>
        /// Calcul la courbe tension en fonction du temps
        /// </summary>
        /// <param name="a_pt"></param>
        /// <param name="fe"></param>
        public void Calcul(ArrayList a_pt,uint fe)
        {
            // fe = 0 keeps the previous sample period.
            if (fe > 0)
                te = 1.0 / Convert.ToDouble(fe);
            // Only a single channel is handled; any other count leaves the previous points
            // unchanged.
            if (a_pt.Count == 1)
            {

                double[] tab_p = a_pt[0] as double[];
                a_point.Clear();
                // Moving average over nb_point samples; 100 samples with nb_point 10 give 91
                // points. An array shorter than nb_point gives no points, and nb_point 0 divides
                // by zero, giving NaN.
                for(int i=0;i<=(tab_p.Length-nb_point);i++)
                {
                    PointPair pp = new PointPair();
                    // Each point's X value is the time of its first sample, scaled to the display
                    // unit.
                    pp.X = this.FacteurUniteTemps * te * i;
                    double v = 0;
                    for(int r=0;r<nb_point;r++)
                    {
                        v+=tab_p[i+r];
                    }
                    v/=nb_point;
                    pp.Y = v;
                    a_point.Add(pp);
                }
            }
        }
        /// <summary>
        /// Retourn le tableau de points
        /// </summary>
        public PointPairList TabPoint
        {
            get
            {
                PointPairList pl = new PointPairList();
                foreach (PointPair pp in a_point)
                {
                    pl.Add(pp);
                }
                return pl;
            }
        }
        double FacteurUniteTemps
        {
            get
            {
                switch (unite_t)
                {
                    case "ms":
                        // Scales seconds to the display unit; an unknown unit keeps seconds.
                        return 1000;
                    case "µs":
                        return 1000000;
                    default:
                        break;
                }
                return 1;
            }
        }
        /// <summary>
        /// Retourn la valeur maximal des abscisses à représenter pour chaque paquet
        /// </summary>
        public double Xmax
        {
            // The point count is already shortened by the average window.
            get { return this.FacteurUniteTemps * a_point.Count * te; }
        }
        /// <summary>
        /// Unité utilisée sur l'échelle des abscisses (Temps)
        /// </summary>
        public string UniteX
        {
            get { return unite_t; }
        }
        /// <summary>
        /// Type des données à afficher sur l'axe des abscisses
        /// indique qu'il s'agit d'une échelle de temps
        /// </summary>
        public bool IsUniteXTime
        {
            get
            {
                return true;
            }
        }
        public string ParamCalcul
        {
            get { return "0<Nb point<32"; }
        }

    }
}
