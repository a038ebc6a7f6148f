/*
 * Holds the program's register objects in one list that is loaded from and saved to XML, and
 * answers gets and sets by register name, sometimes together with a value name inside that
 * register. Most lookups walk the list in order and act on the first register whose Nom matches. A
 * missing name gives a default (0, null, "---" or no change) rather than an error. The tabwrite,
 * tabUpdate and tabread properties turn enabled registers into the command strings their WriteEP
 * and ReadEp produce. s_registre and LoadSauveValeur save and restore the values of registers
 * marked Sauve.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace ep_tbt
{
    [XmlRoot("ListRegistre", IsNullable = false)]
    public class ListRegistreEp
    {
        /// <summary>
        /// Untyped list of RegistreEp objects, including subclasses such as RegistrePont; every
        /// loop casts its entries to RegistreEp.
        /// </summary>
        private ArrayList a_param;

        public ListRegistreEp()
        {
            a_param = new ArrayList();
        }

        /// <summary>
        /// XML serialization picks the element name from each entry's runtime type, so a
        /// RegistrePont is written as a RegistrePont element and read back as that type.
        /// </summary>
        [XmlElement(typeof(RegistreEp), ElementName = "RegistreEp"),
        XmlElement(typeof(RegistreFpga), ElementName = "RegistreFpga"),
        XmlElement(typeof(RegistrePont), ElementName = "RegistrePont"),
        XmlElement(typeof(RegistreVariateur), ElementName = "RegistreVar")]
        public RegistreEp[] TabRegistre
        {
            get
            {
                RegistreEp[] tab = new RegistreEp[a_param.Count];
                a_param.CopyTo(tab);
                return tab;
            }
            // Appends to the entries already held instead of replacing them, unlike tab_param; a
            // null array is ignored.
            set
            {
                if (value != null)
                {
                    foreach (RegistreEp r in value)
                    {
                        a_param.Add(r);
                    }
                }
            }
        }

        private int NbRegPont
        {
            get
            {
                int nb = 0;
                for (int i = 0; i < a_param.Count; i++)
                {
                    if (a_param[i] is RegistrePont)
                    {
                        nb++;
                    }
                }
                return nb;
            }
        }

        public void Raz()
        {
            a_param.Clear();
        }

        public void SetSauve(string n, bool s)
        {
            // Unlike most setters here, this one flags every register with that name, not only the
            // first.
            foreach (RegistreEp r in a_param)
            {
                if (n == r.Nom)
                {
                    r.Sauve = s;
                }
            }
        }

        /// <summary>
        /// Recherche dans la liste
        /// </summary>
        /// <param name="n">nom</param>
        /// <param name="g">nom grouppe('' identique)</param>
        /// <returns>object</returns>
        public RegistreEp Recheche(string n, string g = "")
        {
            // An empty or null group matches on name alone, so Recheche(n) returns the same
            // register as LitRegistre(n).
            foreach (RegistreEp r in a_param)
            {
                if (string.IsNullOrEmpty(g))
                {
                    if (n == r.Nom)
                    {
                        return r;
                    }
                }
                else
                {
                    if (g == r.Groupe && n == r.Nom)
                    {
                        return r;
                    }
                }
            }
            return null;
        }

        public int LitNbValeur(string n_v)
        {
            int nb = 0;
            // There is no break, so with duplicate names the last matching register's count is
            // returned; the result is 0 when none matches.
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n_v)
                {
                    nb = r.NbValeur;
                }
            }
            return nb;
        }

        public EpValeur LitEpValeur(string n_v)
        {
            EpValeur epv = null;
            // Searches the values of every register in list order and returns the first value with
            // that name, whichever register holds it; null when none matches.
            foreach (RegistreEp r in a_param)
            {
                foreach (EpValeur ep in r.TabValeurEp)
                {
                    if (ep.Nom == n_v)
                    {
                        epv = ep;
                        break;
                    }
                }
                if (epv != null)
                {
                    break;
                }
            }
            return epv;
        }

        public void AJouteParam(RegistreEp p)
        {
            a_param.Add(p);
        }

        public RegistreEp LitRegistre(string n)
        {
            RegistreEp rp = null;
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    rp = r;
                    break;
                }
            }

            return rp;
        }

        public void SetParamDecimal(string n, decimal d)
        {
            bool b = false;
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    b = true;
                    r.ValeurDecimal = d;
                    break;
                }
            }
        }

        public void SetParam(string n, uint v)
        {
            bool b = false;
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    b = true;
                    r.Valeur = v;
                    break;
                }
            }
        }

        public void SetParam(string n_r, string n, uint v)
        {
            // Delegates to the register so it can find the named value inside it; an unknown
            // register name changes nothing.
            RegistreEp rp = RechercheRegEp(n_r);
            if (rp != null)
            {
                rp.SetValeur(n, v);
            }
        }

        public void SetParamDouble(string n_r,string n, double v)
        {
            RegistreEp rp = RechercheRegEp(n_r);
            if (rp != null)
            {
                rp.SetValeurDouble(n, v);
                return;
            }
        }

        public void ModifyBit(string n, bool etat, int b)
        {
            bool t = false;
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    t = true;
                    r.ModifBit(etat, b);
                    break;
                }
            }

        }

        public bool LitBit(string n, int b)
        {
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    return r.LitBit(b);
                }
            }
            // An unknown register name reads as false, the same as a clear bit.
            return false;
        }

        public void SetParamDouble(string n, double d)
        {
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    r.ValeurDouble = d;
                    break;
                }
            }
        }

        public double LitParamDouble(string n)
        {
            // 0 is returned for an unknown name, so it cannot be told apart from a register
            // holding 0.
            double d = 0;
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    d = r.ValeurDouble;
                    break;
                }
            }
            return d;
        }

        public double LitParamDouble(string n_r, string n)
        {
            double d = 0;
            foreach (RegistreEp r in a_param)
            {
                if (n_r == r.Nom)
                {
                    d = r.LitValeurDouble(n);
                    break;
                }
            }
            return d;
        }

        public uint LitValeurParam(string n_r)
        {
            uint i = 0;
            foreach (RegistreEp r in a_param)
            {
                if (n_r == r.Nom)
                {
                    i = r.Valeur;
                    break;
                }
            }
            return i;
        }
        public uint LitValeurParam(string n_r, string n)
        {
            uint l = 0;
            foreach (RegistreEp r in a_param)
            {
                if (n_r == r.Nom)
                {
                    l = r.LitValeur(n);
                    break;
                }
            }
            return l;

        }
        public ICalculValeur RechercheCalcul(string n_r, string n)
        {
            ICalculValeur c = null;
            // The inner break leaves only the value loop, so the search continues through later
            // registers. If several registers share the name, the last one with a matching value
            // wins; the result is null when none matches.
            foreach (RegistreEp r in a_param)
            {
                if (n_r == r.Nom)
                {
                    foreach (EpValeur e in r.tab_epv)
                    {
                        if (e.Nom == n)
                        {
                            c = e.Calcul;
                            break;
                        }
                    }
                }

            }
            return c;

        }

        public ICalculValeur LitCalcul(string n)
        {
            ICalculValeur c = null;
            foreach (RegistreEp r in a_param)
            {
                if (n == r.Nom)
                {
                    // The register must hold at least one value, since the calculation is taken
                    // from index 0; only that first value is consulted.
                    c = r.TabValeurEp[0].Calcul;
                    break;
                }

            }
            return c;

        }

        public ICalculValeur RechercheCalcul(string n)
        {
            ICalculValeur cl = null;
            foreach (RegistreEp r in a_param)
            {
                // Asks each register in turn for a calculation by value name and stops at the
                // first non-null answer.
                cl = r.LitCalcul(n);
                if (cl != null)
                {
                    break;
                }
            }
            return cl;
        }

        public uint LitParam(string n)
        {
            uint p = 0;
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    p = r.Valeur;
                    break;
                }
            }
            return p;
        }

      

        /// <summary>
        /// Private equivalent of LitRegistre, used by the setters and getters that take both a
        /// register name and a value name.
        /// </summary>
        private RegistreEp RechercheRegEp(string n)
        {
            RegistreEp rp = null;
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    rp = r;
                    break;
                }
            }
            return rp;
        }


        public string LitValeurUnite(Registre.NomVariable nv)
        {
            string unite = "---";
            // An empty Registre means the variable is itself a register, so its own name serves as
            // both the register lookup and the value name. The NomVariable sign is passed through,
            // and "---" is returned when no register matches.
            if (string.IsNullOrEmpty(nv.Registre))
            {
                RegistreEp rp = LitRegistre(nv.Variable);
                if (rp != null)
                {
                    unite = rp.LitValeurUnite(nv.Variable, nv.Signe);
                }

            }
            else
            {
                RegistreEp rp = LitRegistre(nv.Registre);
                if (rp != null)
                {
                    unite = rp.LitValeurUnite(nv.Variable, nv.Signe);
                }
            }
            return unite;
        }

        public string LitValeurUnite(string n, string n_e)
        {
            string unite = "---";
            RegistreEp rp = LitRegistre(n);
            if (rp != null)
            {
                // The sign is fixed at 1 for this two-name lookup.
                unite = rp.LitValeurUnite(n_e, 1);
            }
            return unite;
        }

        public decimal LitParamDecimal(string nr, string nv)
        {
            decimal val = 0;
            RegistreEp rp = RechercheRegEp(nr);
            if (rp != null)
            {
                val = rp.LitValeurDecimal(nv);
            }
            return val;

        }

        public void SetParamDecimal(string nr, string nv, decimal d)
        {
            RegistreEp rp = RechercheRegEp(nr);
            if (rp != null)
            {
                rp.SetValeurDecimal(nv, d);
            }
        }

        public decimal LitParamDecimal(string n)
        {
            decimal d = 0;
            // Recheche without a group is a first match on name, as in the other lookups.
            RegistreEp re = Recheche(n);
            if (re != null)
            {
                d = re.ValeurDecimal;
            }
            return d;
        }

        public decimal[] LitTabParamDecimal(string n)
        {
            // Returns null, not an empty array, when no register has that name.
            decimal[] tab = null;
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    EpValeur[] t_ep = r.tab_epv;
                    tab = new decimal[t_ep.Length];
                    for (int i = 0; i < t_ep.Length; i++)
                    {
                        tab[i] = t_ep[i].ValeurDecimal;
                    }
                    break;
                }
            }
            return tab;
        }

        public void SetTabParamDecimal(string n, decimal[] tab_d)
        {
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    EpValeur[] t_ep = r.tab_epv;
                    // tab_d may be shorter than the register's value array but not longer, since
                    // each of its indexes is written into t_ep.
                    for (int i = 0; i < tab_d.Length; i++)
                    {
                        t_ep[i].ValeurDecimal = tab_d[i];
                    }
                    r.tab_epv = t_ep;
                    break;
                }
            }
        }

        public uint[] LitTabParam(string n)
        {
            uint[] tab = null;
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    // Returns the array exposed by the register's tab_valeur property, or null
                    // when the name is unknown.
                    tab = r.tab_valeur;
                    break;
                }
            }
            return tab;
        }

        public void SetTabParam(string n, uint[] tab_v)
        {
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    r.tab_valeur = tab_v;
                    break;
                }
            }
        }

        public void SetEnable(string n, bool e)
        {
            foreach (RegistreEp r in a_param)
            {
                if (r.Nom == n)
                {
                    r.IsEnable = e;
                    break;
                }
            }
        }

        public string[] tabwrite
        {
            get
            {
                ArrayList a = new ArrayList();
                foreach (RegistreEp r in a_param)
                {
                    // Each enabled register not flagged IsRead contributes one string. A
                    // RegistrePont whose type has no write form contributes an empty string, and
                    // that string is kept in the array.
                    if (!r.IsRead && r.IsEnable)
                    {
                        a.Add(r.WriteEP());
                    }
                }
                string[] t = new string[a.Count];
                a.CopyTo(t);
                return t;
            }
        }

        public string[] tabUpdate
        {
            get
            {
                ArrayList a = new ArrayList();
                foreach (RegistreEp r in a_param)
                {
                    if (r.IsUpdate && !r.IsRead && r.IsEnable)
                    {
                        // A register flagged for update is sent only if it has values or its
                        // T_Access is "Void", the mode in which RegistrePont writes its command
                        // without a value.
                        if (r.NbEpValeur > 0 || r.T_Access == "Void")
                        {
                            a.Add(r.WriteEP());
                        }
                    }
                }
                string[] t = new string[a.Count];
                a.CopyTo(t);
                return t;
            }
        }

        public string[] tabread
        {
            get
            {
                ArrayList a = new ArrayList();
                foreach (RegistreEp r in a_param)
                {
                    if (r.IsRead && r.IsEnable)
                    {
                        a.Add(r.ReadEp());
                    }
                }
                string[] t = new string[a.Count];
                a.CopyTo(t);
                return t;
            }
        }

       private int NbSauve
       {
           get
           {
               int nb = 0;
               foreach (RegistreEp r in a_param)
               {
                   if (r.Sauve)
                   {
                       nb++;
                   }
               }
               return nb;
           }
       }

        [XmlIgnore]
        public Registre.SauveRegistreEp[] s_registre
        {
            get
            {
                ArrayList l_s = new ArrayList();
                foreach (RegistreEp r in a_param)
                {
                    // Snapshots come from each register's SauveRegistre property, in list order.
                    if (r.Sauve)
                    {
                        l_s.Add(r.SauveRegistre);
                    }
                }
                Registre.SauveRegistreEp[] tab = new ep_tbt.Registre.SauveRegistreEp[l_s.Count];
                l_s.CopyTo(tab);
                return tab;
            }
        }

        [XmlIgnore]
        public RegistreEp[] tab_param
        {
            get
            {
                RegistreEp[] tab = new RegistreEp[a_param.Count];
                a_param.CopyTo(tab);
                return tab;
            }
            set
            {
                // Replaces the whole content, unlike the TabRegistre setter; null is ignored.
                if (value != null)
                {
                    a_param.Clear();
                    foreach (RegistreEp r in value)
                    {
                        a_param.Add(r);
                    }
                }
            }
        }


        public void LoadSauveValeur(Registre.ListSauveRegister l_load)
        {
            foreach (Registre.SauveRegistreEp s in l_load.tab_reg)
            {
                // Saved entries whose name matches no register are skipped; a matching register
                // gets its TabValeur replaced by the saved values.
                RegistreEp rp = RechercheRegEp(s.Nom);
                if (rp != null)
                {
                    rp.TabValeur = s.tab_val;
                }
            }
        }

        public void UpdateVoid(string n)
        {
            foreach (RegistreEp r in a_param)
            {
                // Only Void-access registers are flagged; RegistrePont.WriteEP then sends their
                // bare command once and clears the flag.
                if (r.Access == RegistreEp.access.Void)
                {
                    if (r.Nom == n)
                    {
                        r.update = true;
                    }
                }
            }
        }

        public void SetParamCalcul(string n, decimal d)
        {
            foreach (RegistreEp r in a_param)
            {
                // Every register receives the parameter; the loop never stops early.
                r.SetParamCalcul(n, d);
            }

        }
        public void LitParamCalcul(string n, ref decimal d)
        {
            foreach (RegistreEp r in a_param)
            {
                // Stops at the first register that reports having the parameter; d keeps its
                // incoming value when none does.
                if (r.LitParamCalcul(n, ref d))
                {
                    break;
                }
            }
        }

        public double LitGainEpvaleur(string n)
        {
            double d = 0;
            // An empty name returns 0 without searching.
            if (n.Length > 0)
            {
                foreach (RegistreEp r in a_param)
                {
                    // The first non-zero gain wins, so a register whose gain really is 0 reads the
                    // same as no match.
                    d = r.LitGainEp(n);
                    if (d != 0)
                    {
                        break;
                    }
                }
            }
            return d;

        }

 
    }
}
