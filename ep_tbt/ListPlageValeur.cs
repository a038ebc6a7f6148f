using System;
using System.Collections;
using System.Xml.Serialization;
using ZedGraph;
namespace ep_tbt
{
    /// <summary>
    /// liste des plages de valeurs
    /// </summary>
    public class ListPlageValeur
    {
        /// <summary>
        /// Holds PlageValeur entries. Lookups go by name in list order.
        /// </summary>
        ArrayList a_pv;

        public ListPlageValeur()
        {
            a_pv = new ArrayList();
        }

        /// <summary>
        /// liste des plages de valeurs
        /// </summary>
        [XmlElement("Plage")]
        public PlageValeur[] tab_pv
        {
            get
            {
                PlageValeur[] pv_t = new PlageValeur[a_pv.Count];
                a_pv.CopyTo(pv_t);
                return pv_t;
            }
            set
            {
                // A null array leaves the current list unchanged instead of clearing it.
                if (value != null)
                {
                    a_pv.Clear();
                    foreach (PlageValeur pv in value)
                    {
                        a_pv.Add(pv);
                    }
                }
            }
        }
        /// <summary>
        /// retourne la valeur max de la plage
        /// </summary>
        /// <param name="nom">nom de la plage</param>
        /// <returns>Valeur max</returns>
        public decimal RechercheMax(string nom)
        {
            // Returns the first match by name. An unknown name gives 0, which cannot be told apart
            // from a real 0 maximum.
            decimal v_max = 0;
            foreach (PlageValeur pv in a_pv)
            {
                if (pv.Nom == nom)
                {
                    v_max = pv.VMax ;
                    break;
                }
            }
            return v_max;
        }
        /// <summary>
        /// retoune la valeyr min de la plage
        /// </summary>
        /// <param name="nom">nom de la plages</param>
        /// <returns>valeur minimum</returns>
        public decimal RechercheMin(string nom)
        {
            // Same lookup as RechercheMax. An unknown name gives 0.
            decimal v_min = 0;
            foreach (PlageValeur pv in a_pv)
            {
                if (pv.Nom == nom)
                {
                    v_min = pv.VMin ;
                    break;
                }
            }
            return v_min;
        }
    }
}
