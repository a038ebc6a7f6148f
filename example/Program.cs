/*
 * Builds a CourbeCharge with Constant, Prop and Carre set and modes 0 to 2 switched on. It samples
 * the curve into a red series of a PlotterCourbe window and runs that window as the main form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ep_monitor.courbe;
using ep_monitor.plotteur;
using ep_tbt;

namespace Exemple
{
    // Trace une courbe de charge (couple en fonction de la vitesse) dans la fenêtre PlotterCourbe.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            CourbeCharge charge = new CourbeCharge("C", 0, 40) { Constant = 2, Prop = 0.01, Carre = 0.00001 };
            charge.SetMode(0, true);
            charge.SetMode(1, true);
            charge.SetMode(2, true);

            PlotterCourbe f = new PlotterCourbe();
            f.InitCourbe(charge.E_Text.ToString(), "Couple (Nm)", "Vitesse (tr/mn)",
                new PlageAcq(0, 1500), new PlageAcq(0, 40));
            f.AjouteSerie("charge", Color.Red);
            // The bound is inclusive, and multiples of 50 are exact in double, so the series gets
            // 31 points: 0, 50, ..., 1500.
            for (double n = 0; n <= 1500; n += 50)
            {
                f.AddPoint("charge", n, charge.CalculY(n));
            }
            // Application.Run blocks until the window is closed.
            Application.Run(f);
        }
    }
}
