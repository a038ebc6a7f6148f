/*
 * Holds named CalCulOscillo entries that XmlSerializer loads and saves as CalCul elements under a
 * ListCalcul root, and finds them by name.
 */
using System;
using System.Collections.Generic;

using System.Xml;

using System.Collections;
using System.Xml.Serialization;


namespace ep_tbt.calcul
{
   [XmlRoot("ListCalcul", IsNullable=false)]
    public class ListCalculOscillo
    {
        #region variable

        ArrayList a_calcul;

        #endregion

        #region constructeur

        public ListCalculOscillo()
        {
            a_calcul = new ArrayList();
        }

        #endregion

        #region recherche

        /// <summary>
        /// First entry with that name, or null when none matches.
        /// </summary>
        public CalCulOscillo Recherche(string n)
        {
            CalCulOscillo c = null;
            foreach (CalCulOscillo ca in a_calcul)
            {
                if (ca.Nom == n)
                {
                    c = ca;
                    break;
                }
            }
            return c;
        }

        #endregion

        #region propriétés
        /// <summary>
        /// The getter returns a new array; a null value leaves the current list unchanged.
        /// </summary>
        [XmlElement("CalCul")]
        public CalCulOscillo[] p_calcul
        {
            get
            {
                CalCulOscillo[] t_c = new CalCulOscillo[a_calcul.Count];
                a_calcul.CopyTo(t_c);
                return t_c;
            }
            set
            {
                if (value != null)
                {
                    a_calcul.Clear();
                    foreach (CalCulOscillo c in value)
                    {
                        a_calcul.Add(c);
                    }
                }
            }
        }

        /// <summary>
        /// Names in list order.
        /// </summary>
        [XmlIgnoreAttribute()]
        public string[] tab_nom
        {
            get
            {
                string[] t_n = new string[a_calcul.Count];
                for (int i = 0; i < a_calcul.Count; i++)
                {
                    t_n[i] = (a_calcul[i] as CalCulOscillo).Nom;

                }
                return t_n;
            }
        }
        #endregion
    }
}
