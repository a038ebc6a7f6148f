/*
 * Shows name–value parameter rows in a ListView and edits each value in place with a hosted
 * control laid over the row's second column. AjouteParam adds a row together with its editor
 * control, which is tagged with the row index and starts hidden. Selecting a row shows its editor.
 * Changing the selection or scrolling closes the editor, writes the control's value back into the
 * row and raises OnParam with the name and the new value. OnPaint also shows or hides editors by
 * their vertical position, and drag and drop copies a dropped row's value into rows that have no
 * editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorviNex
{
    public class ListParam : ListView
    {
    /// <summary>
    /// Windows scroll messages, caught in WndProc so the open editor is closed before the list
    /// scrolls.
    /// </summary>
    private const int WM_HSCROLL = 0x0114;
    private const int WM_VSCROLL = 0x0115;
    private const int WM_PAINT = 0x000F;
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Editor control currently shown, or null when no editor is open.
    /// </summary>
    private Control c_select;
    /// <summary>
    /// Row whose editor is open; AfficheControl reads it to place the editor and to write the value
    /// back.
    /// </summary>
    private ListViewItem lv_select;
    /// <summary>
    /// Backing delegate for OnParam, changed only through the compare-exchange loops in the event
    /// accessors.
    /// </summary>
    private EventParamHandler paramHandler=null;//Gere le handler

    /// <summary> 
    /// Nettoyage des ressources utilisées.
    /// </summary>
    /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Code généré par le Concepteur de composants

    /// <summary> 
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // ListParam
        // 
        this.SelectedIndexChanged += new System.EventHandler(this.ListParam_SelectedIndexChanged);
        this.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListParam_DragDrop);
        this.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListParam_DragEnter);
        this.ResumeLayout(false);

    }

    #endregion

    public delegate void EventParamHandler(object sender,EventParam ep);

    /// <summary>
    /// Each accessor builds a combined or reduced delegate and stores it only if paramHandler still
    /// holds the value it read, and retries otherwise, so concurrent add and remove calls do not
    /// overwrite each other's change.
    /// </summary>
    public event EventParamHandler OnParam
    {
        add
        {
            EventParamHandler temp, cache_value;
            do{
                temp=paramHandler;
                cache_value=temp + value;
            }while(System.Threading.Interlocked.CompareExchange<EventParamHandler>(ref paramHandler,cache_value,temp)!=temp);
        }
        remove
        {
            EventParamHandler temp, cache_value;
            do{
                temp=paramHandler;
                cache_value=temp - value;
            }while(System.Threading.Interlocked.CompareExchange<EventParamHandler>(ref paramHandler, cache_value,temp)!=temp);
        }
    }
    public ListParam()
    {
        InitializeComponent();
        paramHandler = null;
    }

    public void Raz()
    {
        //remove des text_box
        this.Items.Clear();
        // Clearing the items alone would leave the editor controls in place with Tags pointing at
        // rows that no longer exist; each one is disposed, and the open row is forgotten.
        for (int i = this.Controls.Count - 1; i >= 0; i--)
            this.Controls[i].Dispose();
        this.Controls.Clear();
        c_select = null;
        lv_select = null;
    }
    /// <summary>
    /// Adds a row named p whose value text comes from c_v. A ComboBox with no selection is first
    /// set to index 0 and shows that item, a NumericUpDown shows its Value, and any other control
    /// shows the fixed text Valeur. The switch matches the exact type name, so a class derived from
    /// ComboBox takes the default branch.
    /// </summary>
    public void AjouteParam(string p, Control c_v)
    {
        ListViewItem l = new ListViewItem(p);
        ListViewItem.ListViewSubItem l_subitem = new ListViewItem.ListViewSubItem();
        Type t = c_v.GetType();
        switch (t.Name)
            {
            case "ComboBox":
                 if(((ComboBox)c_v).SelectedItem==null)
                     ((ComboBox)c_v).SelectedIndex = 0;
                 l_subitem.Text = ((ComboBox)c_v).SelectedItem.ToString();
                 break;
             case "NumericUpDown":
                l_subitem.Text = ((NumericUpDown)c_v).Value.ToString();
                break;
            default:
                 l_subitem.Text = "Valeur";
                break;
            }
         l.SubItems.Add(l_subitem);
         Items.Add(l);
         int last;
         last = Items.Count - 1;
         
        // The row must already be in Items for its cell Bounds to exist, which is why the control
        // is positioned only after Items.Add.
        c_v.Top = Items[last].SubItems[1].Bounds.Top;
        c_v.Left = Items[last].SubItems[1].Bounds.Left;
        c_v.Width = Items[last].SubItems[1].Bounds.Width;
        c_v.Height = Items[last].SubItems[1].Bounds.Height;
        // The Tag holds the row index. RechercheControl, EnleveControlValeur and AfficheControl
        // cast each child control's Tag back to int to find a row's editor, so every child control
        // needs an int Tag.
        c_v.Tag = last;
        c_v.Visible = false;
        this.Controls.Add(c_v);

    }
    /// <summary>
    /// Adds a row without an editor, padding it with an empty second subitem so that code reading
    /// SubItems[1], such as the drop handler, finds a value cell.
    /// </summary>
    public void AjouteLigne(ListViewItem lv)
    {
        if (lv.SubItems.Count < 2)
        {
            lv.SubItems.Add(new System.Windows.Forms.ListViewItem.ListViewSubItem());
        }
        this.Items.Add(lv);
    }
    /// <summary>
    /// Same placement as in AjouteParam, for the existing row l; an index past the last row is
    /// ignored.
    /// </summary>
    private void AjouteControlValeur(ref Control c,int l)
    {
        if(l< this.Items.Count)
        {
            c.Top = Items[l].SubItems[1].Bounds.Top;
            c.Left = Items[l].SubItems[1].Bounds.Left;
            c.Width = Items[l].SubItems[1].Bounds.Width;
            c.Height = Items[l].SubItems[1].Bounds.Height;
            c.Tag = l;
            c.Visible = false;
            this.Controls.Add(c);
        } 
    }

    /// <summary>
    /// Removes and disposes the first control tagged with row l; the break leaves the loop right
    /// after removal because the collection being iterated has changed.
    /// </summary>
    private void EnleveControlValeur(int l)
    {
        foreach (Control c in this.Controls)
            {
            if ((int)c.Tag == l)
                {
                this.Controls.Remove(c);
                c.Dispose();
                break;
                }
            }
    }

    /// <summary>
    /// Returns the editor tagged with row index l, or null when that row has none.
    /// </summary>
    private Control RechercheControl(int l)
    {
        Control c = null;

        foreach (Control cc in this.Controls)
            {
            if ((int)cc.Tag == l)
                {
                c = cc;
                break;
                }
            }
        return c;
    }
    /// <summary>
    /// Before the base paint, each editor is shown if its top lies inside the client area and
    /// hidden otherwise; a top of exactly 0 counts as outside.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        foreach (Control c in this.Controls)
            {
            Rectangle r = c.Bounds;
            if (r.Y > 0 && r.Y<this.ClientRectangle.Height)
               {
                c.Visible = true;
               }
            else
               {
                c.Visible = false;
               }
            }
        base.OnPaint(e);
    }

    protected override void WndProc(ref Message m)
    {
            // Scrolling would leave the open editor at its old position, so the editor is
            // closed and the selection dropped before the list moves.
            if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL)
            {
            // The commit has to run before SelectedItems.Clear, because AfficheControl does
            // nothing once no index is selected.
            AfficheControl(false);
            SelectedItems.Clear();
            Focus();
            }
        
        base.WndProc(ref m);
        }   

    /// <summary>
    /// With false, closes the open editor: writes its value into lv_select's second cell using the
    /// same type rules as AjouteParam, raises OnParam and forgets both the editor and the row. With
    /// true, finds the control tagged with the first selected index, lays it over lv_select's value
    /// cell using the row height, and shows it. Both cases need lv_select set and at least one
    /// selected index.
    /// </summary>
    private void AfficheControl(bool a)
    {
               
        if(lv_select != null && SelectedIndices.Count>0)
            {
            if (a == false && c_select != null)
            {
                Type t = c_select.GetType();
                switch (t.Name)
                    {
                    case "ComboBox":
                        lv_select.SubItems[1].Text = ((ComboBox)c_select).SelectedItem.ToString();
                        break;
                    case "NumericUpDown":
                        lv_select.SubItems[1].Text = ((NumericUpDown)c_select).Value.ToString();
                        break;
                    default:
                        lv_select.SubItems[1].Text = "Valeur";
                        break;
                    }
                if(paramHandler!=null)//si Evenement externe
                    {
                    // The event carries the row's first cell as the name and the text just written
                    // as the value.
                    EventParam e =new EventParam(lv_select.SubItems[0].Text,lv_select.SubItems[1].Text);
                    paramHandler(this,e);
                    }
                c_select.Visible = false;
                c_select = null;
                lv_select = null;
                return;
                }      

            foreach (Control c in this.Controls)
                {
                 if ((int)c.Tag == SelectedIndices[0])
                 {
                    if(a)
                        {
                            c_select = c;
                            c_select.Top = lv_select.SubItems[1].Bounds.Top;
                            c_select.Left = lv_select.SubItems[1].Bounds.Left;
                            c_select.Width = lv_select.SubItems[1].Bounds.Width;
                            c_select.Height = lv_select.Bounds.Height;
                            c_select.Visible = true;
                        } 
                  }
                }
            } 
    }
    /// <summary>
    /// Order matters here: the previous editor is committed while lv_select still names the old
    /// row, and only then does lv_select move to the new selection and its editor open.
    /// </summary>
    private void ListParam_SelectedIndexChanged(object sender, EventArgs e)
    {
        //Si select change, on doit reconstruire la structure de la zone texte
        AfficheControl(false);
        if (SelectedItems.Count > 0)
        {
            lv_select = SelectedItems[0];
            AfficheControl(true);
        }
    }

    /// <summary>
    /// Every drag over the list is accepted as a copy, whatever data it carries; the drop handler
    /// decides what to use.
    /// </summary>
    private void ListParam_DragEnter(object sender, DragEventArgs e)
    {
        e.Effect = DragDropEffects.Copy;
        return;
    }

    /// <summary>
    /// Takes a dragged ListViewItem and copies its second-cell text into the row under the pointer,
    /// but only when that row has no editor control, then raises OnParam. The dragged item needs at
    /// least two subitems.
    /// </summary>
    private void ListParam_DragDrop(object sender, DragEventArgs e)
    {
        
        ListViewItem lv = (ListViewItem)e.Data.GetData(typeof(System.Windows.Forms.ListViewItem));
        if (lv != null)
        {
            Point pt;
            // Drag coordinates are in screen space, so they are converted to client space before
            // hit-testing the row.
            pt = this.PointToClient(new Point(e.X, e.Y));
            ListViewItem l = this.GetItemAt(pt.X, pt.Y);
            if (l == null)
                return;
            Control c = RechercheControl(l.Index);
            if (c == null )
            {
                l.SubItems[1].Text = lv.SubItems[1].Text;
                if (paramHandler != null)//si Evenement externe
                {
                    EventParam ep = new EventParam(l.SubItems[0].Text, l.SubItems[1].Text);
                    paramHandler(this,ep);
                }
            }
     
        }
    }
    }
}
