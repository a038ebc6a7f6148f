/*
 * Holds an oscilloscope configuration serialized under the XML root ConfOscillo: an ordered list
 * of IConf entries plus sampling frequency, sample count, time unit, trace index and trigger
 * settings. All entries share one list but go to XML as three typed arrays, Voie, Calcul and XY,
 * each filled by testing the concrete class and sized by counting TypeVosc. On reading, each array
 * setter appends to the existing list instead of replacing it. Methods taking a rank work on list
 * position, and RemoveAt renumbers each entry's Rang to match.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using ZedGraph;
using System.Collections;

namespace ep_tbt
{
    [XmlRootAttribute("ConfOscillo", IsNullable = false)]
    public class ListConfVoie
    {

        /// <summary>
        /// nombre de point a afficher
        /// </summary>
        private int nb_echantillon;
        /// <summary>
        /// frequence acquisition en khz
        /// </summary>
        private UInt32 v_te;
        /// <summary>
        /// texte unite te
        /// </summary>
        private string _unite_temps;
        private string _carte;
        /// <summary>
        /// nom de la trace en cours de modification
        /// </summary>
        private int _trace;
        private int _type_trace;

        ArrayList a_cv;
        /// <summary>
        /// parametre de synchronisation
        /// </summary>
        private SynchroOscillo _synchro;


        public ListConfVoie()
        {
            a_cv = new ArrayList();
            v_te = 10000;

            nb_echantillon = 256;
            _unite_temps = "ms";
            _carte = "";
            _trace = 0;
            _type_trace = 0;
            _synchro = new SynchroOscillo();
        }

        /// <summary>
        /// Ajoute une configuraton sur la liste
        /// </summary>
        /// <param name="cv">voie</param>
        public void Add(IConf cv)
        {
            // Appends without touching Rang; ranks are renumbered only by RemoveAt.
            a_cv.Add(cv);
        }

        void UpdateNum()
        {
            int i=0;
            foreach(IConf cv in a_cv)
            {
                // Rang becomes the list position, so after a removal LitConfVoie(r) returns the
                // entry whose Rang is r.
                cv.Rang = i;
                i++;
            }
        }

        public void RemoveAt(int index)
        {
            // An index at or past the end is ignored; a negative one reaches ArrayList.RemoveAt,
            // which throws.
            if(index<a_cv.Count)
            {
                a_cv.RemoveAt(index);
                UpdateNum();
            }
        }


        /// <summary>
        /// lisent les donnes des voies d'acquisition
        /// </summary>
        /// <param name="r">rang de la voie</param>
        /// <returns>configuration de la voie</returns>
        public IConf LitConfVoie(int r)
        {
            // Ranks at or past the end give null.
            if (r < a_cv.Count)
            {
                return (a_cv[r] as IConf);
            }
            return null;
        }

        /// <summary>
        /// Affecte une conf voie
        /// </summary>
        /// <param name="v">rang de la voie</param>
        /// <param name="c">conf voie</param>
        public void SetConfVoie(int v, IConf c)
        {
            // Only existing ranks can be replaced.
            if (v < a_cv.Count)
            {
                a_cv[v] = c;
            }
        }

        /// <summary>
        /// retourne le nombre de mesures par type
        /// </summary>
        public int NbType(TypeVoieOsc t)
        {
            int nb = 0;

            foreach(IConf ic in a_cv)
            {
                // Counts by the declared TypeVosc, not by class, and the typed arrays below are
                // sized with this count.
                if(ic.TypeVosc==t)
                {
                    nb++;
                }
            }

            return nb;
        }

        public void RazIConf()
        {
            a_cv.Clear();
        }

        [XmlIgnore]
        public List<ListViewItem> Lvitems
        {
            get 
            {
                List<ListViewItem> lvi = new List<ListViewItem>();
                foreach (IConf cv in a_cv)
                {
                    // One row per entry in list order, each built by that entry's lv_item.
                    lvi.Add(cv.lv_item);
                }
                return lvi;
            }
        }

        /// <summary>
        /// retourne la description de la carte en cours
        /// </summary>
        [XmlIgnore]
        public string Carte
        {
            get { return _carte; }
            set { _carte = value; }
        }

        [XmlIgnore]
        public IConf[] TabIConf
        {
            get
            {
                IConf[] tab_icv = new IConf[a_cv.Count];
                a_cv.CopyTo(tab_icv);
                return tab_icv;
            }
            set
            {
                // Replaces the whole list without renumbering Rang.
                a_cv.Clear();
                foreach(IConf icv in value)
                {
                    a_cv.Add(icv);
                }
            }
        }

        /// <summary>
        /// retourne la liste des voies d'acquisition
        /// </summary>
        [XmlIgnore]
        public string[] TabNomVoie
        {
            get
            {
                // The array is sized by counting type A entries but filled with every ConfVoie, so
                // it relies on each ConfVoie having type A and on every type A entry being a
                // ConfVoie; otherwise the fill runs past the end or leaves null slots.
                string[] tab_nom_voie = new string[NbType(TypeVoieOsc.A)];
                int i = 0;
                foreach(IConf c in a_cv)
                {
                    if(c is ConfVoie)
                    {
                        tab_nom_voie[i++] = c.Nom;
                    }
                }
                return tab_nom_voie;
            }
            set
            {
                // Appends new type A channels ranked from 0 without clearing, so their ranks can
                // repeat those of entries already in the list.
                if (value != null)
                {
                    int i = 0;
                    foreach (string nom_voie in value)
                    {
                        ConfVoie cv = new ConfVoie();
                        cv.Nom = nom_voie;
                        cv.Rang = i++;
                        cv.TypeVosc = TypeVoieOsc.A;
                        a_cv.Add(cv);
                    }
                }
            }
        }
        /// <summary>
        /// retourne les parametres de synchro
        /// </summary>
        /// <returns>parametre syncro</returns>
        [XmlElement("Synchro")]
        public SynchroOscillo Synchro
        {
            get
            {
                return _synchro;
            }
            set
            {
                _synchro = value;
            }
        }
        /// <summary>
        /// lisent les donnes de toutes les voies sauf synchro
        /// </summary>
        /// <returns>voie</returns>
        [XmlElement("Voie")]
        public ConfVoie[] TabCnfVoie
        {
            get
            {
                // Same counting rule as TabNomVoie: the ConfVoie entries must be exactly the type
                // A ones.
                ConfVoie[] cvt=new ConfVoie[NbType(TypeVoieOsc.A)];
                int i = 0;
                foreach(IConf c in a_cv)
                {
                    if(c is ConfVoie)
                    {
                        cvt[i++]=c as ConfVoie;
                    }
                }
                return cvt;
            }
            set
            {
                // Appends rather than replaces; a null array leaves the list as it is.
                if(value!=null)
                {
                    foreach(ConfVoie cv in value)
                    {
                        a_cv.Add(cv);
                    }
                }
            }
        }

        [XmlElement("Calcul")]
        public ConfCalcul[] TabCnfCalcul
        {
            get
            {
                // Sized by type C entries and filled with ConfCalcul objects, so those two sets
                // must match.
                ConfCalcul[] cvt = new ConfCalcul[NbType(TypeVoieOsc.C)];
                int i = 0;
                foreach (IConf c in a_cv)
                {
                    if (c is ConfCalcul)
                    {
                        cvt[i++] = c as ConfCalcul;
                    }
                }
                return cvt;
            }
            set
            {
                if (value != null)
                {
                    foreach (ConfCalcul cv in value)
                    {
                        a_cv.Add(cv);
                    }
                }
            }
        }

        [XmlIgnore]
        public int NbCalcul
        {
            get { return NbType(TypeVoieOsc.C); }
        }

        [XmlIgnore]
        public int NbXY
        {
            get { return NbType(TypeVoieOsc.XY); }
        }

        [XmlElement("XY")]
        public ConfXY[] TabConfXY
        {
            get
            {
                // Sized by type XY entries and filled with ConfXY objects, so those two sets must
                // match.
                ConfXY[] cvt = new ConfXY[NbType(TypeVoieOsc.XY)];
                int i = 0;
                foreach (IConf c in a_cv)
                {
                    if (c is ConfXY)
                    {
                        cvt[i++] = c as ConfXY;
                    }
                }
                return cvt;
            }
            set
            {
                if (value != null)
                {
                    foreach (ConfXY cv in value)
                    {
                        a_cv.Add(cv);
                    }
                }
            }
        }

        /// <summary>
        /// texte unite temps
        /// </summary>
        [XmlElement("UniteTemps")]
        public string UniteTemps
        {
            get
            {
                return _unite_temps;
            }
            set
            {
                _unite_temps = value;
            }
        }

        /// <summary>
        /// valeur de la frequence d'echantillonnage
        /// </summary>
        /// <returns>valeur</returns>
        [XmlElement("V_Fe")]
        public UInt32 ValFe
        {
            get
            {
                return v_te;
            }
            set
            {
                v_te = value;
            }
        }

        [XmlElement("NbECHANTILLON")]
        public int NbPoint
        {
            get
            {
                return nb_echantillon;
            }
            set
            {
                nb_echantillon = value;
            }
        }

        [XmlElement("Trace")]
        public int Trace
        {
            get
            {
                return _trace;
            }
            set
            {
                _trace = value;
            }
        }
        /// <summary>
        /// Left out of XML, so it resets to 0 when a configuration is loaded.
        /// </summary>
        [XmlIgnore]
        public int TypeTrace
        {
            get { return _type_trace; }
            set { _type_trace = value; }
        }
    }
}
