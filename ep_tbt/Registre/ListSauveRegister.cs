/*
 * Wraps a list of saved registers as the XML root ListSauveReg, with each entry written as a
 * RegistreEp element. Reading the array gives a copy. Assigning null keeps the current entries,
 * and any other array replaces them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;

namespace ep_tbt.Registre
{
    [XmlRoot("ListSauveReg", IsNullable = false)]
    public class ListSauveRegister
    {
        public ListSauveRegister()
        {
            a_sr = new ArrayList();            
        }
        [XmlElement("RegistreEp")]
        public SauveRegistreEp[] tab_reg
        {
            get
            {
                SauveRegistreEp[] sr = new SauveRegistreEp[a_sr.Count];
                a_sr.CopyTo(sr);
                return sr;
            }
            set
            {
                if (value != null)
                {
                    a_sr.Clear();
                    foreach (SauveRegistreEp tr in value)
                    {
                        a_sr.Add(tr);
                    }
                }
            }
        }
        ArrayList a_sr;
    }
}
