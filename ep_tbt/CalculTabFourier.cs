/*
 * Computes the magnitude spectrum of one sample array for display in Hz. Calcul cuts the length to
 * a power of two, builds the bit-reversal table, removes the offset, applies the window chosen in
 * the ';'-separated parameter string, then loads the samples in bit-reversed order and runs an
 * in-place iterative FFT into v_rel and v_im. TabPoint reads those arrays afterwards, turning each
 * of the first quarter of the bins into a linear or dB amplitude at frequency index × fe /
 * nb_point. Parameter fields are read by position, each written as name=value: the third gives the
 * window, the fourth the scale and the fifth the offset.
 */
using System;
using System.Collections;
using ZedGraph;
namespace ep_tbt
{
    /// <summary>
    /// calcul fft
    /// </summary>
    public class CalculTabFourier : ICalculTab
    {
        /// <summary>
        /// reverse_tab[i] holds i with its lowest nb_bit bits reversed; CalculReverseTab rebuilds
        /// it for each new size.
        /// </summary>
        private int[] reverse_tab;
        double[] v_rel;
        double[] v_im;
        private int nb_point;
        private int nb_bit;
        int fft_windows;
        float[] dsp;
        private int mode;

        string param;
        double fe;
        /// <summary>
        /// Subtracted from every sample before windowing; it keeps the last parsed value when a
        /// later parameter string has no fifth field.
        /// </summary>
        private double offset;

        /// <summary>
        /// constructeur
        /// </summary>
        /// <param name="p"></param>
        public CalculTabFourier(string p)
        {
            param = p;
            fft_windows = 0;
            nb_bit = 0;
            nb_point = 0;
            mode = 0;
            dsp = null;
            reverse_tab = null;
            v_rel = null;
            v_im = null;
            fe = 1;
            offset = 0;
        }
        /// <summary>
        /// methode privee
        /// calcule le nombre de bit à parti du nombre de point
        /// </summary>
        void CalculNumOfbit()
        {
            // Finds the largest nb_bit with 1<<nb_bit <= nb_point, e.g. 256 gives 8. A count that
            // is not a power of two is cut to that power, e.g. 1000 gives 512 points.
            if (nb_point > 0)
            {
                int i = 0;
                while (true)
                {
                    // 2<<i is 2^(i+1), so the loop stops at the first i for which nb_point <
                    // 2^(i+1).
                    if (nb_point < (2 << i))
                    {
                        nb_bit = i;
                        nb_point = 1 << i;
                        break;
                    }
                    i++;
                }
            }
            else
            {
                nb_bit = 0;
            }
        }

        


        /// <summary>
        /// ecrit les valeurs en mode inverse
        /// </summary>
        void CalculReverseTab()
        {
            if (nb_point > 0)
            {
                reverse_tab = new int[nb_point];
                for (int i = 0; i < nb_point; i++)
                {
                    int n = i;
                    int j = 0;
                    int k = 0;
                    // Example with nb_bit = 3: i = 6 (110) shifts its bits 0, 1, 1 into k, giving
                    // 3 (011).
                    for(j=0;j<nb_bit;j++)
                    {
                        k = (k << 1) | (n & 1);
                        n = n >> 1;
                    }
                    reverse_tab[i] = k;
                }
            }
            else
            {
                // A zero count leaves no table.
                reverse_tab = null;
            }
        }



        /// <summary>
        /// applique la fenetre de hanning
        /// </summary>
        /// <param name="tab_e">tableau d'entré</param>
        /// <returns>tableau de sortie</returns>
        double[] W_Hanning(double[] tab_e)
        {
            // Reads only the first nb_point samples, which the power-of-two cut can make fewer
            // than the input holds.
            double[] tab_s = new double[nb_point];
            for (int i = 0; i < nb_point; i++)
            {
                // Hanning weight 0.5(1−cos(2πi/N)) is 0 at i = 0 and 1 at i = N/2; the weight is
                // rounded to float precision before it multiplies the offset-corrected sample.
                double mul_f = 0.5 * (1.0 - System.Math.Cos(i * 2.0 * System.Math.PI / nb_point));
                tab_s[i] = (float)mul_f * (tab_e[i] - offset);
            }
            return tab_s;
        }

        double[] W_Hamming(double[] tab_e)
        {
            double[] tab_s = new double[nb_point];
            for (int i = 0; i < nb_point; i++)
            {
                // Hamming weight 0.54−0.46cos(2πi/N) is 0.08 at the ends and 1 in the middle, so
                // it never reaches zero.
                double mul_f = 0.54 - 0.46 * System.Math.Cos(i * 2.0 * System.Math.PI / nb_point);
                tab_s[i] = (float)mul_f * (tab_e[i] - offset);
            }
            return tab_s;
        }

        /// <summary>
        /// Blackman coefficient 0.42-0.5cos+0.08cos(2x), applied to the offset-corrected
        /// sample.
        /// </summary>
        double[] W_Blackman(double[] tab_e)
        {
            double[] tab_s = new double[nb_point];
            for (int i = 0; i < nb_point; i++)
            {
                double mul_f = 0.42 - 0.5 * System.Math.Cos(i * 2.0 * System.Math.PI / nb_point) + 0.08 * System.Math.Cos(i * 4.0 * System.Math.PI / nb_point);
                tab_s[i] = (float)mul_f * (tab_e[i] - offset);
            }
            return tab_s;
        }

        double[] W_FlatTop(double[] tab_e)
        {
            // Five-term cosine sum; at i = 0 the weight is 1−1.93+1.29−0.388+0.032 = 0.004.
            double[] tab_s = new double[nb_point];
            for (int i = 0; i < nb_point; i++)
            {
                //The Flat-Top window is widely used for amplitude measurements because its flatness will not generate scalloping loss (1.42 dB maximum)
                double mul_f = 1.0 - 1.93 * System.Math.Cos(i * 2.0 * System.Math.PI / nb_point) +
                    1.29 * System.Math.Cos(i * 4.0 * System.Math.PI / nb_point) -
                    0.388 * System.Math.Cos(i * 6.0 * System.Math.PI / nb_point) +
                    0.032 * System.Math.Cos(i * 8.0 * System.Math.PI / nb_point);
                tab_s[i] = (float)mul_f * (tab_e[i] - offset);
            }
            return tab_s;
        }

        /// <summary>
        /// fft recusive
        /// </summary>
        void fft_recur()
        {
            int i, j, l, le, le1, ip;
            double ur, ui, tr, ti, r_nb;
            double wj_r = -1;
            double wj_i = 0;
            le1 = 1;
            r_nb = 1.0 / System.Math.Sqrt(nb_point);
            for (i = 0; i < nb_point; i++)
            {
                v_rel[i] *= (float)r_nb;
            }
            for (l = 1; l < nb_point; l <<= 1)
            {
                le = le1;
                le1 <<= 1;
                ur = 1.0;
                ui = 0.0;
                for (j = 0; j < le; j++)
                {
                    i = j;
                    while (i < nb_point)
                    {
                        ip = i + le;
                        ti = (v_rel[ip] - v_im[ip]) * ui;
                        tr = ti + v_rel[ip] * (ur - ui);
                        ti = tr + v_im[ip] * (ur + ui);
                        v_rel[ip] = v_rel[i] - tr;
                        v_im[ip] = v_im[i] - ti;
                        v_rel[i] += tr;
                        v_im[i] += ti;
                        i += le1;
                    }
                    tr = ur * wj_r - ui * wj_i;
                    ti = ur * wj_i + ui * wj_r;
                    ur = tr;
                }
                wj_i = (float)(-System.Math.Sqrt((1.0 - wj_r) / 2.0));
                wj_r = (float)System.Math.Sqrt((1.0 + wj_r) / 2.0);
            }
        }

        /// <summary>
        /// calcul l'amplitude du coefficient
        /// </summary>
        /// <param name="rang">rang du coeff a calculer</param>
        /// <returns>coeff</returns>
        double Amplitude(int rang)
        {
            // Magnitude scaled by 2/nb_point, so a sine on a bin gives back its amplitude.
            double ampl = 0;
            // Returns 0 for a bin past the transform or before any Calcul. Example: with 256
            // points, a bin with re = 128 and im = 0 gives 2 × 128 / 256 = 1.
            if ((rang < nb_point) && (v_rel != null) && (v_im != null))
            {
                ampl = v_rel[rang] * v_rel[rang] + v_im[rang] * v_im[rang];
                ampl = 2*System.Math.Sqrt(ampl) / nb_point;
            }
            return ampl;
        }
        double AmplitudedB(int rang)
        {
            double dbsp = 0;
            // Power in dB, 10·log10(re²+im²), plus 20·log10(2/nb_point). A zero bin gives
            // -infinity.
            if ((rang < nb_point) && (v_rel != null) && (v_im != null))
            {
                dbsp = v_rel[rang] * v_rel[rang] + v_im[rang] * v_im[rang];
                // Example: 256 points and re²+im² = 16384 give 10·log10(16384) ≈ 42.14 plus
                // 20·log10(2/256) ≈ −42.14, i.e. 0 dB, which matches an amplitude of 1.
                dbsp = (float)(10.0 * System.Math.Log10(dbsp));
                dbsp += (float)(20.0 * System.Math.Log10(2.0 / (nb_point)));
            }
            return dbsp;
        }

        #region ICalculTab Membres

        /// <summary>
        /// The spectrum axis is always in Hz, so the time unit is ignored.
        /// </summary>
        public void SetUniteTemps(string s_u)
        {
        }

        /// <summary>
        /// Only single-input calls are processed. Any other count leaves the previous result in
        /// place. An input length that is not a power of two is cut to one (see CalculNumOfbit).
        /// </summary>
        public void Calcul(ArrayList a_pt, uint fe)
        {
            // The frequency is stored before the input count is checked, so even a call that is
            // otherwise ignored changes the Hz scale used by TabPoint, Xmax and Resolution.
            this.fe = Convert.ToDouble(fe);

            if (a_pt.Count == 1)
            {
                // The input must be a double array; nb_point starts at its full length and is then
                // cut to a power of two.
                double[] tab_in = a_pt[0] as double[];
                string s_window = "";
                nb_point = tab_in.Length;
                if (nb_point > 0)
                {
                    CalculNumOfbit();
                    CalculReverseTab();
                    int i, j, k, m, n, p, r;
                    double[] t1 = new double[3];
                    double[] t2 = new double[3];

                    // Both spectrum arrays are replaced on each call and sized to the cut length.
                    v_rel = new double[nb_point];
                    v_im = new double[nb_point];
                    // The fifth field, e.g. "offset=2.5", is split on '=' and parsed with the
                    // current culture; a field with no '=' throws on the index.
                    if (TabParam.Length >= 5)
                    {
                        string s_offset = TabParam[4].Split('=')[1];
                        offset = Convert.ToDouble(s_offset);
                    }
                    if (TabParam.Length >= 3)
                    {
                        s_window = TabParam[2].Split('=')[1];
                    }

                    double[] tab_in_2;

                    // Unknown or missing window names fall back to plain offset subtraction, the
                    // same as "Rectangle"; the Blackman window is selected by the text "Backman".
                    switch (s_window)
                    {
                        case "Rectangle":
                            tab_in_2 = new double[tab_in.Length];
                            for (i = 0; i < tab_in.Length; i++)
                            {
                                tab_in_2[i] = tab_in[i]-offset;
                            }
                            break;
                        case "Hanning":
                            tab_in_2 = W_Hanning(tab_in);
                            break;
                        case "Hamming":
                            tab_in_2 = W_Hamming(tab_in);
                            break;
                        case "Backman":
                            tab_in_2 = W_Blackman(tab_in);
                            break;
                        case "FlatTop":
                            tab_in_2 = W_FlatTop(tab_in);
                            break;
                        default:
                            tab_in_2 = new double[tab_in.Length];
                            for (i = 0; i < tab_in.Length; i++)
                            {
                                tab_in_2[i] = tab_in[i] - offset;
                            }
                            break;
                    }

                    // Loading the samples in bit-reversed order lets the butterflies below work in
                    // place and leave the bins in natural order.
                    for (i = 0; i < nb_point; i++)
                    {
                        v_rel[reverse_tab[i]] = tab_in_2[i];
                        v_im[reverse_tab[i]] = 0;
                    }
                    // n is half the size of the current butterfly group: 1 for k = 2, then doubled
                    // after each stage.
                    n = 1;
                    // Iterative radix-2 butterflies. The twiddle factors come from the Chebyshev
                    // recurrence w[n]=2cos(θ)w[n-1]-w[n-2], seeded with cos and sin of 2θ and θ.
                    // The loop runs k=2..nb_point, one stage per bit.
                    for (k = 2; k <= nb_point; k <<= 1)
                    {
                        r = 1;
                        p = r << 1;
                        m = p + r;
                        double theta = (float)(2.0 * System.Math.PI / k);
                        double wpr = System.Math.Sin((double)(p * theta));
                        double wpi = System.Math.Sin((double)(theta));
                        double tmpr = System.Math.Cos((double)(p * theta));
                        double tmpi = System.Math.Cos((double)(theta));
                        double wr1 = 2 * tmpi;
                        i = 0;
                        while (i < nb_point)
                        {
                            // Starting from the angles 2θ and θ, the recurrence steps the angle
                            // down by θ at each butterfly, giving cos and sin of 0, −θ, −2θ and so
                            // on, the forward-transform twiddles e^(−ijθ).
                            t1[2] = tmpr;
                            t1[1] = tmpi;
                            t2[2] = wpr;
                            t2[1] = wpi;
                            m = i;
                            for (j = 0; j < n; j++)
                            {
                                t1[0] = wr1 * t1[1] - t1[2];
                                t1[2] = t1[1];
                                t1[1] = t1[0];
                                t2[0] = wr1 * t2[1] - t2[2];
                                t2[2] = t2[1];
                                t2[1] = t2[0];
                                // p is the partner n places above m; the pair becomes m + w·p and
                                // m − w·p.
                                p = m + n;
                                double temp_im_e = t1[0] * v_rel[p] - t2[0] * v_im[p];
                                double im_e = t1[0] * v_im[p] + t2[0] * v_rel[p];
                                v_rel[p] = (float)(v_rel[m] - temp_im_e);
                                v_im[p] = (float)(v_im[m] - im_e);
                                v_rel[m] = v_rel[m] + (float)temp_im_e;
                                v_im[m] = v_im[m] + (float)im_e;
                                m = m + 1;
                            }
                            // Groups start k apart, since k = 2n covers both halves of each group.
                            i = i + k;
                        }
                        n = n + n;
                    }
                }

            }
        }

        int NbPoint
        {
            // Only the first quarter of the bins is displayed, e.g. 256 points give 64 points,
            // from 0 to 63·fe/256.
            get { return nb_point/4; }
        }

        string[] TabParam
        {
            get
            {
                return param.Split(';');
            }
        }

        public string Param
        {
            set
            {
                param = value;
            }
        }

        public PointPairList TabPoint
        {
            get
            {
                PointPairList p_tab = new PointPairList();
                double f = fe;

                // Bin spacing, e.g. fe = 10000 and 256 points give 39.0625 Hz per point.
                f /= nb_point;
                string s_type = "";
                if (TabParam.Length >= 4)
                {
                    s_type = TabParam[3].Split('=')[1];
                }
                for (int i = 0; i < NbPoint; i++)
                {
                    double x = f* Convert.ToDouble(i);
                    double y = 0;
                    switch (s_type)
                    {
                        // Any text other than "Log", including no fourth field at all, gives
                        // linear amplitude.
                        case "Lineaire":
                        default:
                            y = Amplitude(i);
                            break;
                        case "Log":
                            y = AmplitudedB(i);
                            break;
                    }
                    p_tab.Add(x, y);
                }
                return p_tab;
            }
        }

        public bool IsTime
        {
            get { return false; }
        }

        public double Xmax
        {
            get 
            {
                // A quarter of fe, e.g. 2500 for 10000, matching the quarter of the bins that
                // TabPoint shows.
                return (fe / 2.0)/2.0;
            }
        }

        /// <summary>
        /// The bin spacing fe/N used for the points.
        /// </summary>
        double Resolution
        {
            get
            {
                return fe / nb_point;
            }
        }

        public bool IsUniteXTime
        {
            get { return false; }
        }

        public string UniteX
        {
            get
            {
                return "Hz";
            }
        }

        public string ParamCalcul
        {
            get
            {
                // With the "#" formats, 2500 prints as "2500 Hz" and 39.0625 as "39.1 Hz".
                return "Plage de 0 à "+Xmax.ToString("#.## Hz")+"\nRésolution="+Resolution.ToString("#.# Hz");
            }
        }
        #endregion
    }
}
