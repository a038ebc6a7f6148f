/*
 * Holds a named list of string values, written to XML as type ValRegistreEP with a Nom element and
 * one Valeur element per value; AddValeur appends values in order.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace ep_tbt
{
    [Serializable, XmlType("ValRegistreEP")]
    public class ValRegistreModule
    {
        string _nom;
        ArrayList a_val;
        public ValRegistreModule()
        {
            _nom = "";
            a_val = new ArrayList();
        }

        public void AddValeur(string s)
        {
            a_val.Add(s);
        }

        [XmlElement("Nom")]
        public string Nom
        {
            get { return _nom; }
            set { _nom = value; }
        }
        [XmlElement("Valeur")]
        public string[] Val
        {
            get { string[] l = new string[a_val.Count]; a_val.CopyTo(l); return l; }
            // Val returns a copy; setting it replaces the list unless the array is null, which
            // keeps the current values.
            set
            {
                if (value != null)
                {
                    a_val.Clear();
                    foreach (string m in value)
                        a_val.Add(m);
                }
            }
        }
        

    }
}
