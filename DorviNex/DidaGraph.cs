using System;
using ZedGraph;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DorviNex
{
    public partial class DidaGraph: ZedGraphControl
    { 
        public enum ModeCourbe { zedgraph, sonde};
        
        // pour ne pas mettre Invoke dans le thread GUI
        private delegate void RefreshLayoutDelegate();

        private ModeCourbe m_c;
        /// <summary>
        /// plist holds every pane added, while MasterPane.PaneList holds only the ones shown;
        /// showing one or all panes rebuilds the displayed list from plist.
        /// </summary>
        private PaneList plist;// il faut stocker les panels graphique pour pouvoir les faire apparaitre
        //en fct du mode d'affichage
        private bool is_sonde;
        private bool cursor_plan;// affchage d'un cursor sur le plan graphique sous le pointeur de souris
        private Point sonde_pt_start; // point de depart de la sonde en mode "line selection"
        private Point pt_current;        
        private PointF sonde_pt; // point sur ecran        
        private CurveItem sonde_curve;// la courbe associé à la sonde
        private GraphPane plan_sonde;// le plan de la sonde
        private GraphPane plan_cursor;// plan du cursor, si null pas de cursor affiché
        private int plan_index;
        private int sonde_index;
        private ToolTip _tool_tip;

        public DidaGraph(): base()
        {
            plist = new PaneList();
            m_c=ModeCourbe.zedgraph; 
            this.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(DidaGraph_ContextMenuBuilder);
            this.PointValueEvent += new ZedGraphControl.PointValueHandler(DidaGraph_PointValueEvent);
            this.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(DidaGraph_MouseDownEvent);
            this.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(DidaGraph_MouseMoveEvent);
            this.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(DidaGraph_MouseUpEvent);
            this.is_sonde = false;
            this.cursor_plan = false;
            this.plan_cursor = null;
            this.plan_index = -1;
            this._tool_tip = new ToolTip();
            this._tool_tip.AutoPopDelay = 5000;
            this._tool_tip.InitialDelay = 100;
            this._tool_tip.ReshowDelay = 0;

        }
        //supprime tous les panels graphiques
        public void RazPanel()
        {
            plist.Clear();
            this.MasterPane.PaneList.Clear();
        }
        //ajoute un panel graphique
        public void AjoutePanel( GraphPane pane)
        {
            plist.Add(pane);
        }
        //  n'affiche que le panel graphique indiqué
        public void ShowOneGraph(int g_i)
        {
             if (this.MasterPane == null) return; //Si il n'y a pas de masterpane, on ne peut rien faire

            // An index out of range leaves the display unchanged.
            if (g_i >= 0 && g_i < plist.Count)
            {
                this.MasterPane.PaneList.Clear();
                this.MasterPane.PaneList.Add(plist[g_i]);
                this.UpdateLayout();
            }
        }
        // affiche tous les panels graphiques en une seule fois
        public void ShowAllGraph()
        {
            if (this.MasterPane == null) return; //Si il n'y a pas de masterpane, on ne peut rien faire

            this.MasterPane.PaneList.Clear();
            foreach (GraphPane g in plist)
            {
                this.MasterPane.PaneList.Add(g);
            }
            this.UpdateLayout();
       }

        // il suffit d'ajouter un objet de type ligne pour avoir un cursor
        private void AddCursor()
        {
            if (plan_cursor != null)
            {
  
                // un cursor similaire à certains apareils de mesures avec une ligne croix au croisé de la souris
                LineObj curseur = new LineObj(0.0, .5, 1.0, .5);
                curseur.Line.Color = Color.Black;
                curseur.Line.Style = DashStyle.DashDot;
                curseur.Tag = "CursorX";
                plan_cursor.GraphObjList.Add(curseur);
                curseur = new LineObj(0.5, 0.0, .5, 1.0);
                curseur.Line.Color = Color.Black;
                curseur.Line.Style = DashStyle.DashDot;
                curseur.Tag = "CursorY";
                plan_cursor.GraphObjList.Add(curseur);
            }
        }

        // suppression du cursor, il existe si plan_cursor n'est pas null
        private void DelCursor()
        {
            if (plan_cursor != null)
            {
                int i = plan_cursor.GraphObjList.IndexOfTag("CursorX");
                if (i >= 0)
                {
                    plan_cursor.GraphObjList.RemoveAt(i);
                }

                i = plan_cursor.GraphObjList.IndexOfTag("CursorY");
                if (i >= 0)
                {
                    plan_cursor.GraphObjList.RemoveAt(i);
                }
                // affecte plan_cursor à null pour signaler l'inexistance du cursor
                plan_cursor = null;
                _tool_tip.Active = false;
                this.Refresh();
            }
        }

        // affiche les cursor sur le plan graphique
        private void AffCursor(PointF p_curseur)
        {
            double x, y;
            if (plan_cursor == null) return;
            plan_cursor.ReverseTransform(p_curseur, out x, out y);
            // sort du graphique on supprime le cursor
            if (x < plan_cursor.XAxis.Scale.Min || x > plan_cursor.XAxis.Scale.Max || y < plan_cursor.YAxis.Scale.Min || y > plan_cursor.YAxis.Scale.Max)
            {
                DelCursor();
                return;
            }
            LineObj curseur=null;
            int i = plan_cursor.GraphObjList.IndexOfTag("CursorX");
            if (i >= 0)
            {
                plan_cursor.GraphObjList.RemoveAt(i);
            }
            // Both lines are rebuilt at every move and span the full current scale, so they follow
            // zooms without further work.
            curseur = new LineObj(plan_cursor.XAxis.Scale.Min, y, plan_cursor.XAxis.Scale.Max, y);
            curseur.Line.Color = Color.Black;
            curseur.Line.Style = DashStyle.DashDot;
            curseur.Tag = "CursorX";
            plan_cursor.GraphObjList.Add(curseur);


            i = plan_cursor.GraphObjList.IndexOfTag("CursorY");
            if (i >= 0)
            {
                plan_cursor.GraphObjList.RemoveAt(i);
            }
            curseur = new LineObj(x, plan_cursor.YAxis.Scale.Min, x, plan_cursor.YAxis.Scale.Max);
            curseur.Line.Color = Color.Black;
            curseur.Line.Style = DashStyle.DashDot;
            curseur.Tag = "CursorY";
            curseur.Line.Width = 1;
            plan_cursor.GraphObjList.Add(curseur);
            _tool_tip.SetToolTip(this, PointCoor(plan_cursor,x, y));
            _tool_tip.Active = true;
            this.Refresh();
        }

        // ajuste les extremité des panels graphiques
        private RectangleF Rect_courbe
        {
            get
            {
                RectangleF rect=new RectangleF();
                foreach (GraphPane g in this.MasterPane.PaneList)
                {
                    // The top edge and height are taken from the first pane whose Y is nonzero;
                    // the left edge and width come from the pane whose chart starts furthest to
                    // the right.
                    if (rect.Y == 0)
                    {
                        rect.Y = g.Chart.Rect.Y;
                        rect.Height = g.Chart.Rect.Height;
                    }
                    if (g.Chart.Rect.X > rect.X)
                    {
                        rect.X = g.Chart.Rect.X;
                        rect.Width = g.Chart.Rect.Width;
                    }
                }
                return rect;
            }
        }

        public void AxeChange()
        {
            using( Graphics g=this.CreateGraphics() )
            {
                this.AxisChange();
                this.Refresh();
            }
        }
        public void GraphResize()
        {
            using (Graphics g = this.CreateGraphics())
            {
                this.MasterPane.ReSize(g);
                this.MasterPane.AxisChange(g);
                this.MasterPane.SetLayout(g, PaneLayout.ExplicitCol12);
            }
        }
        // Mise à du layout des graphes
        public  void UpdateLayout()
        {
            using (Graphics g = this.CreateGraphics())
            {
                this.MasterPane.SetLayout(g, PaneLayout.ExplicitCol12);          
                this.AxisChange();
                RefreshLayout();// problème d'access sur un thread dans componentmodel
            
            }
        }

        // appelé sur le thread gui si le thread update_layout invoke le componentmodel
        private void RefreshLayout()
        {
            // UpdateLayout can be called off the GUI thread; the Refresh is then marshalled to the
            // GUI thread with a synchronous Invoke.
            if (this.InvokeRequired)
            {
                RefreshLayoutDelegate ed = new RefreshLayoutDelegate(RefreshLayout);
                this.Invoke(ed, new Object[] { });
                return;
            }

                this.Refresh();

        }
        //  Ajuste les extermité du chart (rect)
        public void AjusteRect()
        {
            RectangleF rmaster = this.Rect_courbe;
            foreach (GraphPane g in this.MasterPane.PaneList)
            {
                // Every pane gets the same left edge and width so that stacked charts line up
                // vertically, while each pane keeps its own Y and height.
                g.Chart.Rect = new RectangleF(rmaster.X, g.Chart.Rect.Y, rmaster.Width, g.Chart.Rect.Height);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // DidaGraph
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Name = "DidaGraph";
            this.Size = new System.Drawing.Size(313, 316);
            this.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(this.DidaGraph_ContextMenuBuilder);
            this.PointEditEvent += new ZedGraphControl.PointEditHandler(this.DidaGraph_PointValueEvent);
            this.PointValueEvent += new ZedGraphControl.PointValueHandler(this.DidaGraph_PointValueEvent);
            this.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(this.DidaGraph_MouseDownEvent);
            this.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(this.DidaGraph_MouseUpEvent);
            this.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(this.DidaGraph_MouseMoveEvent);
            this.Load += new System.EventHandler(this.DidaGraph_Load);
            this.MouseEnter += new EventHandler(DidaGraph_MouseEnter);
            this.MouseLeave += new EventHandler(DidaGraph_MouseLeave);

            this.ResumeLayout(false);
        }

        private void DidaGraph_Load(object sender, EventArgs e)
        {
            this.MasterPane.PaneList.Clear();
            plist.Clear();
        }

        //ajout des item menu au menu popup
        private void DidaGraph_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            // Add our custom menu item
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = "sonde";
            item.Tag = "ajout/supprime Sonde sur courbe";
            item.Text = "Sonde";
            if ( m_c == ModeCourbe.sonde) item.Checked=true;
            item.Click += new EventHandler(ModeSonde);
            // Add the item to the context menu.
            menuStrip.Items.Insert(2,item);
            //cursor sur le plan du graphique
            item = new ToolStripMenuItem();
            item.Name = "Cursor";
            item.Tag = "Affiche/supprime cursor";
            item.Text = "cursor";
            if (cursor_plan) item.Checked = true;
            item.Click += new EventHandler(ModeCursor);
            // Add the item to the context menu.
            menuStrip.Items.Insert(3,item);

         }
        private void ModeCursor(object sender, EventArgs e)
        {
            if (cursor_plan == false) this.cursor_plan = true;
            else this.cursor_plan = false;
            // Both switching on and switching off drop any crosshair already shown; it reappears
            // on the next mouse move when cursor_plan is true.
            DelCursor();
        }
        private void ModeSonde( object sender, EventArgs e)
        {
            if (m_c != ModeCourbe.sonde) m_c = ModeCourbe.sonde;
            else m_c = ModeCourbe.zedgraph;
        }
        private string UniteX
        {
            get
            {
                string unitex;
                string axe_x = this.GraphPane.XAxis.Title.Text;
                // The unit is the text between the first parentheses in the title, with a leading
                // space. A title that starts with "(" or has no parentheses is returned whole.
                int index = axe_x.IndexOf("(");
                int index2 = axe_x.IndexOf(")");
                if (index > 0 && index2 > index)
                {
                    unitex = " " + axe_x.Substring(index+1, index2 - index-1);
                }
                else unitex = axe_x;
                return unitex;
            }
        }
        private string PointCoor(GraphPane pane, double x, double y)
        {
          string coor;
          // The ".##" format drops a leading zero, so 0.5 shows as ".5" and 0 shows as an empty
          // string.
          coor = x.ToString(".##") + pane.XAxis.Title.Text + " " + y.ToString(".##") + pane.YAxis.Title.Text;
          return coor;
        }
        // texte affiché pour le point sous le pointeur : X et Y avec les unités des axes
        private string DidaGraph_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            PointPair pt = curve[iPt];
            return pt.X.ToString(".##") + UniteX + " " + pt.Y.ToString(".##") + " " + pane.YAxis.Title.Text;
        }
        private bool DidaGraph_MouseDownEvent(ZedGraphControl sender, MouseEventArgs e )
        {
            if (m_c == ModeCourbe.sonde && e.Button== MouseButtons.Left )
            {
                // appuie sur le bouton gauche en mode sonde
                // on sauvegarde les donnees et on passe en mode selection d'un  point(line selection)
                PointF p = new PointF(e.X, e.Y);
                int plane_i;
                object f_obj;
                // Only the pane under the pointer takes a probe; a press outside every pane is
                // still consumed, so ZedGraph does no zoom or pan while in probe mode.
                plan_sonde = this.MasterPane.FindPane(p);
                if (plan_sonde == null) return true;
                using (Graphics g = CreateGraphics())
                    plan_sonde.FindNearestObject(p, g, out f_obj, out plane_i);
      
                // Clicking an existing label removes it instead of adding one. This relies on each
                // probe being added as a text at index i followed by its arrow at i+1, so the
                // two-item removal takes out the whole pair.
                if ( f_obj != null && (f_obj.GetType()==typeof(TextObj)))
                {
                    // si on clique sur un texte de label on supprime l'objet de la liste
                    // le texte est en i et l'arrow en i+1
                    plan_sonde.GraphObjList.RemoveRange(plane_i, 2);
                    this.Invalidate();
                }
                else if (plan_sonde.FindNearestPoint(p, out sonde_curve, out sonde_index) == true)
                {
                   sonde_pt_start = sender.PointToScreen(new Point(e.X, e.Y));
                   pt_current = sonde_pt_start;
                   sonde_pt.X = e.X;
                   sonde_pt.Y = e.Y;
                    // From here until mouse up, move events only redraw the rubber-band line and
                    // up events place the label.
                    is_sonde = true;
                }
                return true;
            }
            return false;
        }
        private bool DidaGraph_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e )
        {
            if (is_sonde == true)
            {
                // en mode line selection il faut retracer la ligne à chaque mouvement de la souris sur l'écran
                Point p;
                p = this.PointToScreen(new Point(e.X, e.Y));
                // The first reversible draw erases the previous line by XOR, the second draws the
                // new one; the order must stay the same or stale lines remain on screen.
                ControlPaint.DrawReversibleLine(sonde_pt_start, pt_current, Color.Black);
                pt_current = p;
                ControlPaint.DrawReversibleLine(sonde_pt_start, pt_current, Color.Black);
                return true;
            }
            else if (this.cursor_plan == true)  
            {

                PointF p = new PointF(e.X, e.Y);
                GraphPane plan;
                plan = this.MasterPane.FindPane(p);
                int cindex = this.MasterPane.PaneList.IndexOf(plan);
                // The first time the pointer enters a pane, the cursor is attached to that pane.
                if (plan_cursor == null && cindex >= 0)
                {
                    this.plan_cursor = plan;
                    plan_index = cindex;
                    AffCursor(p);
                }
                else if (cindex >= 0)
                {
                    // When the pointer moves to another pane, the crosshair is removed from the
                    // old pane before it is attached to the new one, so no pane keeps a stale
                    // crosshair.
                    if (cindex != plan_index )
                    {
                        DelCursor();
                        plan_index = cindex;
                        this.plan_cursor = plan;
                    }
                    AffCursor(p);
                }
            }
            return false;
        }

        // coordonnees réelles sur axe optionnel
        private double Y_axe(double y, int i_ax)
        {
            // Axis 0 of the left list is the primary axis and needs no conversion. Otherwise the
            // value is mapped linearly from the probed curve's axis in the probed pane, for example
            // y=5 on a 0..10 axis with a primary axis of 0..100 gives 50. A secondary axis whose
            // Min equals its Max divides by zero.
            if (i_ax == 0 && !sonde_curve.IsY2Axis) return y;
            Axis a = sonde_curve.GetYAxis(plan_sonde);
            double y1 = (y - a.Scale.Min) / (a.Scale.Max - a.Scale.Min);
            y1 *= plan_sonde.YAxis.Scale.Max - plan_sonde.YAxis.Scale.Min;
            y1 += plan_sonde.YAxis.Scale.Min;
            return y1;
        }
        private bool DidaGraph_MouseUpEvent( ZedGraphControl sender, MouseEventArgs e)
        {
            if (is_sonde == true)
            {
                // The line is erased once more before the label is added, otherwise the last XOR
                // line stays visible.
                ControlPaint.DrawReversibleLine(sonde_pt_start, pt_current, Color.Black);
                PointF p = new PointF(e.X, e.Y);
                double x, y;
                // The label is placed where the button was released, in the pane's user
                // coordinates, while the arrow points to the data point picked at mouse down.
                plan_sonde.ReverseTransform(p, out x, out y);
                string ax = sonde_curve.GetYAxis(plan_sonde).Title.Text;
                string ax2 = plan_sonde.XAxis.Title.Text;
                // The X value is shown with three decimals and Y with one, each followed by its
                // axis title, on two lines.
                string label = string.Format("{0:0.000}", sonde_curve[sonde_index].X)+ax2 + '\n' + string.Format("{0:0.0}", sonde_curve[sonde_index].Y) +ax ;
                TextObj text = new TextObj(label,x,y);
                text.Tag = "Sonde";
                // Text and arrow must be added in this order, text first, so that a click on the
                // text can remove both by index.
                text.FontSpec.FontColor = sonde_curve.Color;
                text.FontSpec.Border.Color = sonde_curve.Color;
                text.Location.AlignH = AlignH.Left;
                text.Location.AlignV = AlignV.Center;
                plan_sonde.GraphObjList.Add(text);
                // ajoute fleche
                double y1 = Y_axe(sonde_curve[sonde_index].Y, sonde_curve.YAxisIndex);
                ArrowObj arrow = new ArrowObj(sonde_curve.Color, 10, x,y,
                    sonde_curve[sonde_index].X, y1);
                arrow.Tag = "Sonde";
                plan_sonde.GraphObjList.Add(arrow);
                this.Invalidate();
                is_sonde = false;
                return true;
            }
            return false;
        }

        private void DidaGraph_MouseEnter(object sender, EventArgs e)
        {
            Focus();
            return ;
        }

        private void DidaGraph_MouseLeave(object sender, EventArgs e)
        {
            // This throws when the control has no parent.
            this.Parent.Focus();
            return;
        }



    }
}
