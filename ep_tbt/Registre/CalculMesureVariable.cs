/*
 * A serializable description of a computed measurement: one operator string and an ordered list of
 * operand strings, both written as XML elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace ep_tbt.Registre
{
    public class CalculMesureVariable
    {
        private string _operator;
        private System.Collections.ArrayList a_operande;

        public CalculMesureVariable()
        {
            _operator = "";
            a_operande = new System.Collections.ArrayList();
        }
        [XmlElement("Operator")]
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        [XmlElement("Operande")]
        public string[] Operande
        {
            // The getter returns a fresh copy, so editing that array changes nothing. The setter
            // ignores null and otherwise replaces every operand, which is how XmlSerializer
            // restores the list.
            get
            {
                string[] a = new string[a_operande.Count];
                a_operande.CopyTo(a);
                return a;
            }
            set
            {
                if (value != null)
                {
                    a_operande.Clear();
                    foreach (string v in value)
                        a_operande.Add(v);
                }
            }
        }
    }
}
