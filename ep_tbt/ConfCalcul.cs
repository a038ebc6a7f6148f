/*
 * Holds the settings of one calculated trace in a form XmlSerializer can save and load. Rang, Nom,
 * Unite, Couleur, Fonction, Param and TypeVosc are written. Calcul, Modif and Visible are runtime
 * state that is not written: the ICalculValeur must be set again after loading. lv_item turns the
 * current values into a fresh list row each time it is read.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ep_tbt
{
    /// <summary>
    /// Configuration d'une trace calculée (élément "Calcul" de ListConfVoie) : la fonction NomFct
    /// et ses paramètres Param séparés par ';'.
    /// </summary>
    public class ConfCalcul : IConf
    {
        private bool _visible;
        private bool _modif;
        private int _rang;
        private string _nom;
        private string _unite;
        private string _nom_fct;
        private string _param;
        private int arg_color;
        private ICalculValeur _calcul;
        private TypeVoieOsc tv;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. It fills the object through
        /// it, so after loading Visible is true and Modif false, and any element missing from the
        /// XML keeps these defaults.
        /// </summary>
        public ConfCalcul()
        {
            _visible = true;
            _modif = false;
            _rang = 0;
            _nom = "";
            _unite = "";
            _nom_fct = "";
            _param = "";
            arg_color = 0;
            _calcul = null;
            tv = TypeVoieOsc.C;
        }
        [XmlIgnore]
        public ICalculValeur Calcul
        {
            get { return _calcul; }
            set { _calcul = value; }
        }
        [XmlIgnore]
        public bool Modif
        {
            get { return _modif; }
            set { _modif = value; }
        }
        [XmlIgnore]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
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
        /// <summary>
        /// fonction de calcul : "A²", "A+B", "A-B", "A*B", "FFT(A)", "FMG(A)"
        /// </summary>
        [XmlElement("Fonction")]
        public string NomFct
        {
            get { return _nom_fct; }
            set { _nom_fct = value; }
        }
        [XmlElement("Param")]
        public string Param
        {
            get { return _param; }
            set { _param = value; }
        }
        /// <summary>
        /// This property has no Xml attribute, so XmlSerializer writes it as an element named
        /// TypeVosc holding the enum name, such as C.
        /// </summary>
        public TypeVoieOsc TypeVosc
        {
            get { return tv; }
            set { tv = value; }
        }
        // une trace calculée ne lit rien du module : unité et calcul viennent de sa fonction
        public void InitParamModule(Zep230 _zep)
        {
        }
        [XmlIgnore]
        public ListViewItem lv_item
        {
            // Each read builds a new item, so changes made to it never reach this object. Its
            // columns are rank, name, unit and trace type, and it starts checked.
            get
            {
                ListViewItem l = new ListViewItem(new string[] { _rang.ToString(), _nom, _unite, tv.ToString() });
                l.Checked = true;
                // Color.FromArgb takes a packed ARGB value, so the default 0 is fully transparent
                // black.
                l.ForeColor = Color.FromArgb(arg_color);
                return l;
            }
        }
    }
}
