/*
 * Describes an XY trace that plots one acquisition channel against another, each picked by name
 * (CourbeX, CourbeY) and rank (Rang_X, Rang_Y). Settings are stored as XML elements, while Modif,
 * Visible, TypeVosc and Calcul are not stored. InitParamModule fills both units from a loaded
 * module, and lv_item turns the settings into a coloured ListView row.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ep_tbt {
	public class ConfXY	: IConf{
		private bool modif;
		private bool visible;

		private int rang;
		private int r_x;
		private int r_y;

		private string nom;
		private TypeVoieOsc type;

		private string unitey;
		private string unitex;
		private string nom_x;
		private string nom_y;

		private int arg_color;

		/// <summary>
		/// Both channel ranks start at -1, and a new trace is visible and named "XY".
		/// </summary>
		public ConfXY(){
			r_x=-1;
			r_y=-1;
			modif=false;
			visible=true;
			rang=0;
			nom="XY";
			type=TypeVoieOsc.XY;
			unitex="";
			unitey="";
			arg_color=0;
			nom_x="";
			nom_y="";
		}
  //====================================
		public ConfXY(ConfXY c){
			r_x=c.r_x;
			r_y=c.r_y;
			modif=c.modif;
			visible=c.visible;
			rang=c.rang;
			nom=c.nom;
			type=c.type;
			unitex=c.unitex;
			unitey=c.unitey;
			arg_color=c.arg_color;
			nom_x=c.nom_x;
			nom_y=c.nom_y;
		}
  //====================================
		[XmlIgnore]
		public bool Modif{
			get{return modif;}
			set{modif=value;}
		}
  //====================================
		[XmlIgnore]
		public bool Visible{
			get{return visible;}
			set{visible=value;}
		}
  //====================================
		#region "Xml"
		//----------------------------------------------
		[XmlElement("Rang")]
		public int Rang{
			get{return rang;}
			set{rang=value;}
		}
  //====================================
		[XmlElement("Nom")]
		public string Nom{
			get{return nom;}
			set{nom=value;}
		}
  //====================================
		[XmlElement("UniteX")]
		public string UniteX{
			get{return unitex;}
			set{unitex=value;}
		}
  //====================================
		[XmlElement("CourbeX")]
		public string CourbeX{
			get{return nom_x;}
			set{nom_x=value;}
		}
  //====================================
		[XmlElement("CourbeY")]
		public string CourbeY{
			get{return nom_y;}
			set{nom_y=value;}
		}
  //====================================
		[XmlElement("Unite")]
		public string Unite{
			get{return unitey;}
			set{unitey=value;}
		}
  //====================================
		[XmlElement("Couleur")]
		public int ArgCouleur{
			get{return arg_color;}
			set{arg_color=value;}
		}
  //====================================
		[XmlElement("Type")]
		public string TypeVoie{
			get{return type.ToString();}
			// Only an exact, case-sensitive enum name is accepted, such as "XY" for
			// TypeVoieOsc.XY; any other text leaves the type unchanged.
			set{
				string[] t=Enum.GetNames(typeof(TypeVoieOsc));
				TypeVoieOsc[] v=(TypeVoieOsc[])Enum.GetValues(typeof(TypeVoieOsc));
				for(int i=0;i<t.Length;i++){
					if(value==t[i]){
						type=v[i];
						break;
					}
				}
			}
		}
		/// <summary>
		/// This attribute applies to TypeVosc, so the enum is serialised only once, as the Type
		/// string.
		/// </summary>
		[XmlIgnore]
  //====================================
		public TypeVoieOsc TypeVosc{
			get{return type;}
			set{type=value;}
		}
		//----------------------------------------------
		[XmlElement("Rang_X")]
		public int Rx{
					get{return r_x;}
					set{r_x=value;}
		}
  //====================================
		[XmlElement("Rang_Y")]
		public int Ry{
			get{return r_y;}
			set{r_y=value;}
		}
		#endregion
  //====================================
		// pas de calcul pour une trace XY
		[XmlIgnore]
		public ICalculValeur Calcul{
			// Always null, and the setter discards its value.
			get{return null;}
			set{}
		}
  //====================================
		// met à jour les unités des deux voies source à partir du module cible
		public void InitParamModule(Zep230 _zep){
			// Requires a loaded module; a curve name unknown to l_acq gives whatever LitUnite
			// returns for it.
			unitex=_zep.module.l_acq.LitUnite(nom_x);
			unitey=_zep.module.l_acq.LitUnite(nom_y);
		}
  //====================================
		[XmlIgnore]
		public ListViewItem lv_item {
			get {
				// The row holds the rank, then the name, "unitY/unitX" and the type, all checked
				// and in the trace colour.
				ListViewItem lv=new ListViewItem(rang.ToString());
				lv.Checked = true;
				// Color.FromArgb(int) also takes alpha from the top byte, unlike
				// XYOscillo.couleur, so a value such as 0xFF8000 appears fully transparent here.
				lv.ForeColor = System.Drawing.Color.FromArgb(arg_color);

				ListViewItem.ListViewSubItem t_lv_i1 = new ListViewItem.ListViewSubItem();
				ListViewItem.ListViewSubItem t_lv_i2 = new ListViewItem.ListViewSubItem();
				ListViewItem.ListViewSubItem t_lv_i3 = new ListViewItem.ListViewSubItem();
				
				t_lv_i2.ForeColor = System.Drawing.Color.FromArgb(arg_color);
				
				t_lv_i2.Text=unitey+"/"+unitex;t_lv_i1.Text=nom;
				t_lv_i1.ForeColor = System.Drawing.Color.FromArgb(arg_color);
				t_lv_i3.Text=type.ToString();t_lv_i3.ForeColor = System.Drawing.Color.FromArgb(arg_color);
				
				lv.SubItems.Add(t_lv_i1);lv.SubItems.Add(t_lv_i2);lv.SubItems.Add(t_lv_i3);
				return lv;
			}
		}
		//=========================fin de classe===============================
	}//==================================================================
}//======================================================================
