/*
 * Defines event data holding a parameter name and value, a chart control that resets itself to a
 * single line series over 0..100 axes, a min/max range holder, and a toolstrip item that hosts a
 * numeric up-down box.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Windows.Forms;
using ep_tbt;

namespace DorviNex
{
    public class EventParam : EventArgs
    {
        private string _param;
        private string _valeur;
        /// <summary>
        /// Both strings are set only here and exposed through read-only properties, so the pair
        /// cannot change after the event is raised.
        /// </summary>
        public EventParam(string p, string v)
        {
            _param = p;
            _valeur = v;
        }
        public string Param
        {
            get { return _param; }
        }
        public string Valeur
        {
            get { return _valeur; }
        }
    }
    public class ChartCmd: Chart 
    {
        private Plage p_x, p_y; // fenetre d'bservation des courbes

        public ChartCmd():base()
        {
            p_x = new Plage(0, 100);
            p_y = new Plage(0, 100);
        }

        /// <summary>
        /// Writes to the first chart area, so at least one area must exist before this is called.
        /// </summary>
        public void SetUnite(string u_x,string u_y)
        {
            ChartAreas[0].AxisX.Title = u_x;
            ChartAreas[0].AxisY.Title = u_y;
            this.Update();
         
        }

        public void Init()
        {
            // enleve courbe existante
            Series.Clear();

            ChartAreas[0].AxisX.Title = "s";
            ChartAreas[0].AxisX.TitleAlignment = StringAlignment.Center;
            ChartAreas[0].AxisX.TextOrientation = TextOrientation.Horizontal;
            ChartAreas[0].AxisX.Minimum = 0;
            ChartAreas[0].AxisX.Maximum = 100;
             ChartAreas[0].AxisY.Title = "%";
            ChartAreas[0].AxisY.Minimum = 0;
            ChartAreas[0].AxisY.Maximum = 100;
           
            ChartAreas[0].AxisX.MajorGrid.LineColor = Color.LightBlue;
            ChartAreas[0].AxisY.MajorGrid.LineColor = Color.LightGray;

            // Axis labels show whole numbers only.
            ChartAreas[0].AxisX.LabelStyle.Format = "0.";
            ChartAreas[0].AxisY.LabelStyle.Format = "0.";

            Series s = new Series("Cmd");
            s.ChartType = SeriesChartType.Line;
            s.IsVisibleInLegend = false;
            s.YAxisType = AxisType.Primary;
            this.Series.Add(s);
            
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.Update();
             
        }

        public void AjustAxe()
        {

            return;
        }
    }
    // classe pour manipuler les plages d'axe
    class Plage
    {
        public double min;
        public double max;
        public Plage()
        {
            min = 0;
            max = 0;
        }
        public Plage( double _min, double _max)
        {
            min = _min;
            max = _max;
        }
    }
    public class ToolStripNumericUpDownItem: ToolStripControlHost
    {
        public NumericUpDown num_UpDown;
        /// <summary>
        /// The base host is given the new NumericUpDown, so casting Control back to that type
        /// always succeeds.
        /// </summary>
        public ToolStripNumericUpDownItem():base(new NumericUpDown())
        {
            num_UpDown = (NumericUpDown)Control;
            // AutoSize is turned off so the fixed 40 by 20 size set next is kept.
            num_UpDown.AutoSize = false;
            num_UpDown.Size = new Size(40, 20);
        }
        
    }

}
