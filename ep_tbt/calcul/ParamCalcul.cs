/*
 * Describes one named calculation parameter: its value as a string, its kind and a list of string
 * values, in a form XmlSerializer can read and write. l_item turns it into a two-column ListView
 * row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ep_tbt.calcul
{
    // similaire a variable param
    public class ParamCalcul
    {
        /// <summary>
        /// Undef is the kind until TypeS recognises a name.
        /// </summary>
        public enum TypeParam
        {
            Undef,
            Acq,
            ListValeur,
            Valeur
        }
        private string _nom;
        private string _valeur;
        private TypeParam _type;
        private System.Collections.ArrayList a_valeur;
        public ParamCalcul()
        {
            _nom = "";
            _valeur = "Undef";
            _type = TypeParam.Undef;
            a_valeur = new System.Collections.ArrayList();
        }
        [XmlElement("Nom")]
        public string Nom
        {
            get { return _nom; }
            set { _nom = value; }
        }
        [XmlElement("Valeur")]
        public string Valeur
        {
            get { return _valeur; }
            // Null is ignored, so the value is never null and starts as the text Undef.
            set { if (value != null) _valeur = value; }
        }
        [XmlElement("Type")]
        public string TypeS
        {
            get { return _type.ToString(); }
            set
            {
                // GetNames and GetValues both list members sorted by value, so index i pairs a
                // name with its value. The match is case-sensitive: "Acq" sets Acq, while "acq" or
                // an unknown name leaves the type unchanged.
                string[] ts = Enum.GetNames(typeof(TypeParam));
                TypeParam[] tc = (TypeParam[])Enum.GetValues(typeof(TypeParam));
                for (int i = 0; i < ts.Length; i++)
                {
                    if (value == ts[i])
                    {
                        _type = tc[i]; return;
                    }
                }
            }
        }
        [XmlElement("ListValeur")]
        public string[] ListValeur
        {
            get
            {
                // Copy on read and replace on write, with null ignored, as for the operands in
                // CalculMesureVariable.
                string[] a = new string[a_valeur.Count];
                a_valeur.CopyTo(a);
                return a;
            }
            set
            {
                if (value != null)
                {
                    a_valeur.Clear();
                    foreach (string v in value)
                        a_valeur.Add(v);
                }
            }
        }
        [XmlIgnore]
        public TypeParam Type
        {
            get { return _type; }
        }
        [XmlIgnore]
        private List<ListViewItem> list_item
        {
            get
            {
                List<ListViewItem> l_item = new List<ListViewItem>();
                return l_item;
            }
        }
        /// <summary>
        /// Builds a new row on every read, with the name as the item text and the value as its only
        /// subitem. Being read-only, it is left out of the XML.
        /// </summary>
        public ListViewItem l_item
        {
            get
            {
                {
                    ListViewItem l = new ListViewItem(_nom);
                    ListViewItem.ListViewSubItem sle1 = new ListViewItem.ListViewSubItem();
                    sle1.Text = _valeur;
                    l.SubItems.Add(sle1);
                    return l; 
                }
            }
        }

    }
}
