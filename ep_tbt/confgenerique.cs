/*
 * Defines the contract for one configurable display channel and its implementation ConfVoie, which
 * holds the channel's rank, name, unit, colour, visibility, type and an optional value conversion.
 * Rang, Nom, Unite and Couleur are XML elements, and TypeVosc, as a public read/write property
 * without XmlIgnore, is serialized too. Calcul, Modif, Visible and decal are excluded. After Nom
 * changes, InitParamModule refills the unit and conversion from the module, and lv_item renders
 * the channel as a coloured ListView row.
 */
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

namespace ep_tbt
{
    public interface IConf
    {
        bool Modif
        {
            get;
            set;
        }
        bool Visible
        { get; set; }
        int Rang
        {
            get;
            set;
        }
        string Nom
        {
            get;
            set;
        }
        string Unite
        {
            get;
            set;
        }
        int ArgCouleur
        {
            get;
            set;
        }
        ICalculValeur Calcul
        {
            get;
            set;
        }
        void InitParamModule(Zep230 _zep);
        TypeVoieOsc TypeVosc
        {
            get;
            set;
        }
        ListViewItem lv_item
        {
            get;
        }
    }
    public class ConfVoie : IConf
    {
        private bool _visible;
        private int _rang;
        private string _nom;
        private string _unite;
        private int arg_color;
        private bool _modif;
        private ICalculValeur _calcul;
        /// <summary>
        /// Public field excluded from XML, so it restarts at 0 each time a configuration is loaded.
        /// </summary>
        [XmlIgnore]
        public int decal;
        private TypeVoieOsc tv;

        /// <summary>
        /// A new channel is visible, of type A and unmodified, and has no conversion until
        /// InitParamModule runs.
        /// </summary>
        public ConfVoie()
        {
            decal = 0;
            _visible = true;
            _rang = 0;
            _nom = "";
            arg_color = 0;
            _unite = "";
            _modif = false;
            tv = TypeVoieOsc.A;
            _calcul = null;
        }
        [XmlIgnore]
        public ICalculValeur Calcul
        {
            get
            {
                return _calcul;
            }
            set
            {
                _calcul = value;
            }
        }
        [XmlIgnore]
        public bool Modif
        {
            get
            {
                return _modif;
            }
            set
            {
                _modif = value;
            }
        }
        [XmlIgnore]
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }
        [XmlElement("Rang")]
        public int Rang
        {
            get { return _rang; }
            set { _rang = value; }
        }
        [XmlElement("Nom")]
        public string Nom
        {
            get { return _nom; }
            set { _nom = value; }
        }
        [XmlElement("Unite")]
        public string Unite
        {
            get { return _unite; }
            set { _unite = value; }
        }
        [XmlElement("Couleur")]
        public int ArgCouleur
        {
            get { return arg_color; }
            set { arg_color = value; }
        }
        // si le nom a changé il faut aller chercher le nom de l'unité en fonction de la langue du module cible
        public void InitParamModule(Zep230 _zep)
        {
            // Both lookups use _nom, so Nom must be set first; Modif is left as it is.
            _unite = _zep.module.l_acq.LitUnite(_nom);
            _calcul=_zep.module.LitCalcul(_nom);
        }
        public TypeVoieOsc TypeVosc
        {
            get { return tv; }
            set { tv = value; }
        }

        public ListViewItem lv_item
        {
            get
            {
                // Columns are rank, name, unit and type, each drawn in ArgCouleur, and the row is
                // always checked. Color.FromArgb(int) reads the value as 32-bit ARGB, with alpha
                // taken from the top 8 bits, so 0x00FF0000 gives fully transparent red.
                ListViewItem l = new ListViewItem(_rang.ToString());
                l.Checked = true;
                l.ForeColor = Color.FromArgb(arg_color);
                ListViewItem.ListViewSubItem sle1 = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem sle2 = new ListViewItem.ListViewSubItem();
                ListViewItem.ListViewSubItem sle3 = new ListViewItem.ListViewSubItem();
                sle2.ForeColor = Color.FromArgb(arg_color);
                sle2.Text = _unite;
                sle1.Text = _nom;
                sle1.ForeColor = Color.FromArgb(arg_color);
                sle3.Text = tv.ToString();
                sle3.ForeColor = Color.FromArgb(arg_color);
                l.SubItems.Add(sle1);
                l.SubItems.Add(sle2);
                l.SubItems.Add(sle3);
                return l;
            }
        }
    }
}
