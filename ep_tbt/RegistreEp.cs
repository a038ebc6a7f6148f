/*
 * Holds one named register as an ordered list of EpValeur entries plus an access mode, which
 * drives two flags: update (a write to the device is pending) and e_read (the register has been
 * read). Named accessors scan the list, stop at the first entry with that name and fall back to 0
 * or empty. The single-value properties always use the first entry. The XmlElement properties let
 * XmlSerializer load and save the name, group, values, enable state and access as strings, and
 * loading the access string also raises the flags. The virtual WriteEP, ReadEp and UpDateRead do
 * nothing here beyond clearing update, and ValeursReponse decodes the hex fields of a reply.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ep_tbt
{
    [Serializable()]
    [System.Xml.Serialization.XmlType(TypeName = "RegistreEp")]
    public class RegistreEp
    {
        #region type


        /// <summary>
        /// Kind or width of a value; it is passed to EpValeur and to calculation classes such as
        /// CalculAmplitude.
        /// </summary>
        public enum type_param
        {
            AUCUN,
            ENTIER_8,
            ENTIER_9,
            ENTIER_12,
            ENTIER_16,
            ENTIER_32,
            CARACT,
            STRING,
        }

        /// <summary>
        /// Access mode of the register: Read and Write decide which accessors raise e_read and
        /// update, and _Access maps each mode to and from its XML text.
        /// </summary>
        public enum access
        {
            NULL,
            ALL,
            Read,
            Write,
            Valeur,
            Void,

        };
        #endregion

        #region variable
        /// <summary>
        /// Untyped list that the shown code fills only with EpValeur objects, so every accessor
        /// casts its items; index 0 is the value used by the single-value properties.
        /// </summary>
        ArrayList _a_ep_valeur;
        RegistreEp.access _access;
        string _nom;
        string _groupe;

        /// <summary>
        /// Reset to false only by the constructors and WriteEP.
        /// </summary>
        public bool update; // true si ecriture necessaire, affecter à true si modification
        /// <summary>
        /// Raised when a Read register is built, loaded from XML as Read or All, or has its values
        /// read, and exposed as IsRead; nothing in the class clears it once it is set.
        /// </summary>
        bool e_read;

        bool _enable;
        /// <summary>
        /// Marks a register whose raw values SetSauve may restore.
        /// </summary>
        bool _sauve;
        #endregion

        #region constructeur
        /// <summary>
        /// Parameterless constructor needed by XmlSerializer; with no entries, the single-value
        /// properties cannot be used until values are added.
        /// </summary>
        public RegistreEp()
        {
            _enable = true;
            _nom = "";
            _groupe = "";
            update = false;
            e_read = false;
            _sauve = false;
            _access = RegistreEp.access.NULL;
            _a_ep_valeur = new ArrayList();
        }

        public RegistreEp(string g)
        {
            _enable = true;
            _nom = "";
            _groupe = g;
            update = false;
            e_read = false;
            _access = RegistreEp.access.NULL;
            _a_ep_valeur = new ArrayList();

        }

        /// <summary>
        /// Named register with access Valeur and no entries; update and e_read keep their default
        /// false.
        /// </summary>
        public RegistreEp(string n, string g)
        {
            _nom = n;
            _groupe = g;
            _enable = true;
            _access = RegistreEp.access.Valeur;
            _a_ep_valeur = new ArrayList();
        }

        /// <summary>
        /// tab_epv is assigned after _access so its setter sees the final mode; Read registers
        /// start as read with nothing to write, and every other mode starts with update true so the
        /// first write pass sends them.
        /// </summary>
        public RegistreEp(string n, string g, access a, EpValeur[] tab_val)
        {
            _nom = n;
            _groupe = g;
            _access = a;
            _enable = true;
            _a_ep_valeur = new ArrayList();
            tab_epv = tab_val;
            if (_access == access.Read)
            {
                update = false;
                e_read = true;
            }
            else
            {
                update = true;
                e_read = false;
            }
        }
        /// <summary>
        /// Single-value register: its only entry takes the register's own name, so LitValeur(n)
        /// with that name finds it; the default access is ALL, so update starts true.
        /// </summary>
        public RegistreEp(string n, string g, string u, type_param t, access a = access.ALL, uint v = 0)
        {
            _a_ep_valeur = new ArrayList();
            _nom = n;
            _enable = true;
            _groupe = g;
            _a_ep_valeur.Add(new EpValeur(n, u, t, v, 0));

            _access = a;
            if (_access == RegistreEp.access.Read)
            {
                update = false;
                e_read = true;
            }
            else
            {
                update = true;
                e_read = false;
            }
        }
        #endregion
        #region methode valeur
        /// <summary>
        /// After clearing, the single-value properties throw an out-of-range exception until an
        /// entry is added again.
        /// </summary>
        public void Raz()
        {
            _a_ep_valeur.Clear();
        }

        public void AjouteValeur(EpValeur ep_v)
        {
            _a_ep_valeur.Add(ep_v);
        }

        /// <summary>
        /// Returns the calculation of the first entry with that name, or null when no entry
        /// matches.
        /// </summary>
        public ICalculValeur LitCalcul(string n)
        {
            ICalculValeur cal = null;
            foreach (EpValeur v in _a_ep_valeur)
            {
                if (v.Nom == n)
                {
                    cal = v.Calcul;
                    break;
                }
            }
            return cal;
        }

        /// <summary>
        /// For a Write register, update is raised even when no entry has that name; an unknown name
        /// changes no value.
        /// </summary>
        public void SetValeur(string n, uint v)
        {
            if (_access == access.Write) update = true;
            foreach (EpValeur ep in _a_ep_valeur)
            {
                if (ep.Nom == n)
                {
                    ep.Valeur = v;
                    break;
                }
            }
        }
        public void SetValeurDouble(string n, double v)
        {
            if (_access == access.Write) update = true;
            foreach (EpValeur ep in _a_ep_valeur)
            {
                if (ep.Nom == n)
                {
                    ep.ValeurDouble = v;
                    break;
                }
            }
        }
        /// <summary>
        /// An unknown name gives 0.0, which looks the same as a stored zero.
        /// </summary>
        public double LitValeurDouble(string n)
        {
            double v = 0.0;
            foreach (EpValeur ep in _a_ep_valeur)
            {
                if (ep.Nom == n)
                {
                    v = ep.ValeurDouble;
                    break;
                }
            }
            return v;
        }
        public uint LitValeur(string n)
        {
            uint v = 0;
            foreach (EpValeur ep in _a_ep_valeur)
            {
                if (ep.Nom == n)
                {
                    v = ep.Valeur;
                    break;
                }
            }
            return v;
        }

        /// <summary>
        /// Same lookup as LitValeur, returning the entry's decimal form, or 0 when no entry
        /// matches.
        /// </summary>
        public decimal LitValeurDecimal(string n)
        {
            decimal v = 0;
            foreach (EpValeur ep in _a_ep_valeur)
            {
                if (ep.Nom == n)
                {
                    v = ep.ValeurDecimal;
                    break;
                }
            }
            return v;
        }
        /// <summary>
        /// Same rule as SetValeur: update follows the access mode, not whether the name was found.
        /// </summary>
        public void SetValeurDecimal(string n, decimal d)
        {
            if (_access == access.Write) update = true;
            foreach (EpValeur ep in _a_ep_valeur)
            {
                if (ep.Nom == n)
                {
                    ep.ValeurDecimal = d;
                    break;
                }
            }
        }
        #endregion

        #region xml
        [XmlElement("Nom")]
        public string Nom
        {
            get { return _nom; }
            set { _nom = value; }
        }

        [XmlElement("Groupe")]
        public string Groupe
        {
            get { return _groupe; }
            set { _groupe = value; }
        }
        /// <summary>
        /// The getter returns a new array, but its items are the same EpValeur objects, so changing
        /// one changes the register; a null value leaves the list as it was and, unlike tab_epv,
        /// never raises update.
        /// </summary>
        [XmlElement("EpValeur")]
        public EpValeur[] TabValeurEp
        {
            get
            {
                EpValeur[] tab = new EpValeur[_a_ep_valeur.Count];
                _a_ep_valeur.CopyTo(tab);
                return tab;
            }
            set
            {
                if (value != null)
                {
                    _a_ep_valeur.Clear();
                    foreach (EpValeur ae in value)
                    {
                        _a_ep_valeur.Add(ae);
                    }
                }
            }
        }

        /// <summary>
        /// The getter writes "True" or "False", which the setter reads back through ToLower; only
        /// "1" or "true" in any case enable the register, and any other text, "0" included,
        /// disables it.
        /// </summary>
        [XmlElement("Enable")]
        public string SEnable
        {
            get { return _enable.ToString(); }
            set
            {
                if ((value == "1") || (value.ToLower() == "true"))
                    _enable = true;
                else
                    _enable = false;
            }
        }
        #endregion

        #region propriete
        [XmlIgnoreAttribute()]
        public int NbEpValeur
        {
            get { return _a_ep_valeur.Count; }
        }

        [XmlIgnoreAttribute()]
        public bool IsEnable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        /// <summary>
        /// Type of the first entry; the list must not be empty.
        /// </summary>
        [XmlIgnoreAttribute()]
        public type_param Type
        {
            get
            {
                EpValeur ep_v = _a_ep_valeur[0] as EpValeur;
                return ep_v.type;
            }
        }
        /// <summary>
        /// Getter and setter work on the first entry only: reading a Read register marks it read,
        /// and writing a Write register flags it for writing.
        /// </summary>
        [XmlIgnoreAttribute()]
        public double ValeurDouble
        {
            get
            {
                if (_access == access.Read)
                {
                    e_read = true;
                }
                EpValeur ep_v = _a_ep_valeur[0] as EpValeur;
                return ep_v.ValeurDouble;
            }
            set
            {
                if (_access == access.Write) update = true;
                EpValeur ep_v = _a_ep_valeur[0] as EpValeur;
                ep_v.ValeurDouble = value;
            }
        }

        [XmlIgnoreAttribute()]
        public decimal ValeurDecimal
        {
            get
            {
                if (_access == access.Read)
                {
                    e_read = true;
                }
                EpValeur ep_v = _a_ep_valeur[0] as EpValeur;
                return ep_v.ValeurDecimal;
            }
            set
            {
                if (_access == access.Write) update = true;
                EpValeur ep_v = _a_ep_valeur[0] as EpValeur;
                ep_v.ValeurDecimal = value;
            }
        }

        /// <summary>
        /// Unlike the double and decimal forms, this raw first-entry value is also serialized, as
        /// element Valeur.
        /// </summary>
        [XmlElement("Valeur")]
        public uint Valeur
        {
            get
            {
                if (_access == access.Read)
                {
                    e_read = true;
                }
                EpValeur ep_v = _a_ep_valeur[0] as EpValeur;
                return ep_v.Valeur;
            }
            set
            {
                if (_access == access.Write) update = true;
                EpValeur ep_v = _a_ep_valeur[0] as EpValeur;
                ep_v.Valeur = value;
            }
        }

        /// <summary>
        /// The getter writes "All" for ALL, which matches the setter's case label; any text the
        /// setter does not know, including "NULL", loads as access NULL.
        /// </summary>
        [XmlElement("Access")]
        public String _Access
        {
            get
            {
                string s = "NULL";

                switch (_access)
                {

                    case RegistreEp.access.Void:
                        s = "Void";
                        break;
                    case RegistreEp.access.ALL:
                        s = "All";
                        break;
                    case RegistreEp.access.Read:
                        s = "Read";
                        break;
                    case RegistreEp.access.Valeur:
                        s = "Valeur";
                        break;
                    case RegistreEp.access.Write:
                        s = "Write";
                        break;
                    case RegistreEp.access.NULL:
                    default:
                        s = "NULL";
                        break;

                }
                return s;
            }

            // Loading only raises flags and never clears them: "All" raises both, "Read" marks the
            // register read, and "Write" makes a write pending.
            set
            {
                switch (value)
                {

                    case "All":
                        _access = access.ALL;
                        update = true;
                        e_read = true;
                        break;
                    case "Read":
                        _access = access.Read;
                        e_read = true;
                        break;
                    case "Valeur":
                        _access = access.Valeur;

                        break;
                    case "Write":
                        _access = access.Write;
                        update = true;
                        break;
                    case "Void":
                        _access = access.Void;
                        break;
                    default:
                        _access = access.NULL;
                        break;

                }
            }
        }

        /// <summary>
        /// Each entry's text followed by one space, so an empty register gives "" and two entries
        /// "12" and "3" give "12 3 ".
        /// </summary>
        [XmlIgnoreAttribute()]
        public string ValeurS
        {
            get
            {
                string s = "";
                foreach (EpValeur ep_v in _a_ep_valeur)
                {
                    s = s + ep_v.ValeurS + " ";
                }
                return s;
            }
        }

        /// <summary>
        /// Short column label; Valeur and NULL registers get an empty string.
        /// </summary>
        [XmlIgnoreAttribute()]
        public string T_Access
        {
            get
            {
                string access = "";
                switch (_access)
                {
                    case RegistreEp.access.ALL:
                        access = "R/W";
                        break;
                    case RegistreEp.access.Read:
                        access = "R";
                        break;
                    case RegistreEp.access.Write:
                        access = "W";
                        break;
                    case RegistreEp.access.Void:
                        access = "Void";
                        break;
                    default:
                        access = "";
                        break;
                }
                return access;
            }
        }
        #endregion

        public ValRegistreModule val_registre_mod      // utiliser dans la classe module
        {
            get
            {
                // A new ValRegistreModule is built on every read, holding the name and each
                // entry's text in list order.
                ValRegistreModule val = new ValRegistreModule();
                val.Nom = _nom;
                foreach (EpValeur ep_v in _a_ep_valeur)
                {
                    val.AddValeur(ep_v.ValeurS);
                }
                return val;
            }
        }

        [XmlIgnoreAttribute()]
        public bool Sauve
        {
            get { return _sauve; }
            set { _sauve = value; }
        }

        /// <summary>
        /// Restores saved raw values only when this register is flagged Sauve and the snapshot has
        /// the same name; it goes through TabValeur, so no write is flagged.
        /// </summary>
        public void SetSauve(Registre.SauveRegistreEp s)
        {
            if (_sauve && s.Nom == _nom)
            {
                TabValeur = s.tab_val;
            }
        }

        [XmlIgnoreAttribute()]
        public Registre.SauveRegistreEp SauveRegistre
        {
            // A new snapshot of the current register is built on every read.
            get { return new Registre.SauveRegistreEp(this); }
        }



        /// <summary>
        /// The getter lists each entry's raw value in order; the setter assigns value[i] to the
        /// i-th entry, so it needs at least as many items as there are entries, and it never
        /// touches update.
        /// </summary>
        [XmlIgnoreAttribute()]
        public uint[] TabValeur
        {
            get
            {
                ArrayList la_v = new ArrayList();
                foreach (EpValeur ep_v in _a_ep_valeur)
                {
                    la_v.Add(ep_v.Valeur);
                }
                uint[] t_v = new uint[la_v.Count];
                la_v.CopyTo(t_v);
                return t_v;
            }
            set
            {
                if (value != null)
                {
                    int i = 0;
                    foreach (EpValeur ep_v in _a_ep_valeur)
                    {
                        ep_v.Valeur = value[i];
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Same count as NbEpValeur.
        /// </summary>
        [XmlIgnoreAttribute()]
        public int NbValeur
        {
            get { return _a_ep_valeur.Count; }
        }

        /// <summary>
        /// The same copy as TabValeurEp, but the getter marks a Read register read and the setter
        /// flags a Write register before replacing all entries.
        /// </summary>
        public EpValeur[] tab_epv
        {
            get
            {
                if (_access == access.Read)
                {
                    e_read = true;
                }
                EpValeur[] tab = new EpValeur[_a_ep_valeur.Count];
                _a_ep_valeur.CopyTo(tab);
                return tab;
            }
            set
            {
                if (_access == access.Write) update = true;
                _a_ep_valeur.Clear();
                foreach (EpValeur ae in value)
                {
                    _a_ep_valeur.Add(ae);
                }
            }
        }

        /// <summary>
        /// Unit of each entry, in list order.
        /// </summary>
        public string[] tab_unite
        {
            get
            {
                string[] tab = new string[_a_ep_valeur.Count];
                for (int i = 0; i < _a_ep_valeur.Count; i++)
                {
                    tab[i] = (_a_ep_valeur[i] as EpValeur).Unite;
                }
                return tab;
            }
        }

        /// <summary>
        /// The setter zero-fills entries the array does not reach and ignores extra items: with
        /// three entries, {5} gives 5, 0, 0.
        /// </summary>
        public uint[] tab_valeur
        {
            get
            {
                if (_access == access.Read)
                {
                    e_read = true;
                }
                uint[] tab = new uint[_a_ep_valeur.Count];
                for (int i = 0; i < _a_ep_valeur.Count; i++)
                {
                    tab[i] = (_a_ep_valeur[i] as EpValeur).Valeur;
                }
                return tab;
            }
            set
            {
                if (_access == access.Write) update = true;
                int i = 0;
                foreach (EpValeur ae in _a_ep_valeur)
                {
                    if (i < value.Length)
                    {
                        ae.Valeur = value[i];
                    }
                    else
                    {
                        ae.Valeur = 0;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// modifie un bit de la valeur du registre et mets à true le flag d'ecriture
        /// </summary>
        public void ModifBit(bool etat, int b)
        {
            // Changes a bit of the first entry and raises update whatever the access mode, unlike
            // the value setters.
            EpValeur ep_v = _a_ep_valeur[0] as EpValeur;

            ep_v.ModifBit(etat, b);
            update = true;


        }

        /// <summary>
        /// Retourne un ListItem comportant la valeur formaté
        /// </summary>
        /// <param name="_n">Nom valeur contenu dans le registre</param>
        /// <param name="n_adc">adc correspondant au registre</param>
        public ListViewItem ListView(string _n, string n_adc)
        {
            // The first column is n_adc; when an entry named _n exists, three columns follow with
            // its text, short value and formatted decimal plus unit, otherwise the item holds only
            // that first column.
            ListViewItem l_v = new ListViewItem(n_adc);
            foreach (EpValeur ep_v in _a_ep_valeur)
            {
                if (ep_v.Nom == _n)
                {
                    ListViewItem.ListViewSubItem v = new ListViewItem.ListViewSubItem();
                    ListViewItem.ListViewSubItem v_s = new ListViewItem.ListViewSubItem();
                    ListViewItem.ListViewSubItem v_d = new ListViewItem.ListViewSubItem();
                    v.Text = ep_v.ValeurS;
                    v_s.Text = ep_v.ValeurShort.ToString();
                    v_d.Text = ep_v.ValeurDecimal.ToString(ep_v.FormatDeci) + ep_v.Unite;
                    l_v.SubItems.Add(v);
                    l_v.SubItems.Add(v_s);
                    l_v.SubItems.Add(v_d);
                    break;
                }
            }
            return l_v;
        }


        /// <summary>
        /// The decimal value is multiplied by signe before formatting, so -1 flips its sign; an
        /// unknown name gives "".
        /// </summary>
        public string LitValeurUnite(string n_v, int signe)
        {
            string s = "";
            foreach (EpValeur ep_v in _a_ep_valeur)
            {

                if (ep_v.Nom == n_v)
                {

                    s = (ep_v.ValeurDecimal * signe).ToString(ep_v.FormatDeci) + ep_v.Unite;
                    break;
                }

            }
            return s;
        }

        /// <summary>
        /// Lit la valeur d'un bit dans le registre
        /// </summary>
        /// <param name="b">numero du bit</param>
        /// <returns>valeur du bit</returns>
        public bool LitBit(int b)
        {
            // Reads a bit of the first entry only.
            EpValeur ep_v = _a_ep_valeur[0] as EpValeur;
            return ep_v.LitBit(b);
        }

        public access Access
        {
            get { return _access; }
        }


        public bool IsUpdate
        {
            get { return update; }
        }


        public bool IsRead
        {
            get { return e_read; }
        }

        /// <summary>
        /// Same columns as list_item (label, group, access label, values), but the first column
        /// takes the given text instead of the register name.
        /// </summary>
        public ListViewItem l_item(string s)
        {
            ListViewItem l_v = new ListViewItem(s);
            ListViewItem.ListViewSubItem t_l_v = new ListViewItem.ListViewSubItem(l_v, _groupe);
            ListViewItem.ListViewSubItem t_a_l_v = new ListViewItem.ListViewSubItem(l_v, T_Access);
            ListViewItem.ListViewSubItem tab_l_v = new ListViewItem.ListViewSubItem();
            tab_l_v.Text = ValeurS;

            l_v.SubItems.Add(t_l_v);
            l_v.SubItems.Add(t_a_l_v);
            l_v.SubItems.Add(tab_l_v);
            return l_v;
        }
        public ListViewItem list_item
        {
            get
            {
                ListViewItem l_v = new ListViewItem(_nom);
                ListViewItem.ListViewSubItem t_l_v = new ListViewItem.ListViewSubItem(l_v, _groupe);
                ListViewItem.ListViewSubItem t_a_l_v = new ListViewItem.ListViewSubItem(l_v, T_Access);
                ListViewItem.ListViewSubItem tab_l_v = new ListViewItem.ListViewSubItem();
                tab_l_v.Text = ValeurS;

                l_v.SubItems.Add(t_l_v);
                l_v.SubItems.Add(t_a_l_v);
                l_v.SubItems.Add(tab_l_v);
                return l_v;
            }
        }

        /// <summary>
        /// Two-column form: the given label, then all values as one string.
        /// </summary>
        public virtual ListViewItem LValeur(string s)
        {
            ListViewItem l_v = new ListViewItem(s);
            ListViewItem.ListViewSubItem tab_l_v = new ListViewItem.ListViewSubItem();
            tab_l_v.Text = ValeurS;
            l_v.SubItems.Add(tab_l_v);
            return l_v;
        }

        public virtual ListViewItem list_valeur
        {
            get
            {
                ListViewItem l_v = new ListViewItem(_nom);
                ListViewItem.ListViewSubItem tab_l_v = new ListViewItem.ListViewSubItem();
                tab_l_v.Text = ValeurS;
                l_v.SubItems.Add(tab_l_v);
                return l_v;
            }
        }

        /// <summary>
        /// Sends nothing, but still clears update, so after this call the register no longer counts
        /// as waiting to be written.
        /// </summary>
        public virtual string WriteEP()
        {
            update = false;
            return "";
        }

        public virtual string ReadEp()
        {
            return "";
        }

        /// <summary>
        /// Processes no reply and returns false.
        /// </summary>
        public virtual bool UpDateRead(String[] t_r)
        {

            return false;
        }

        /// <summary>
        /// Valeurs en hexa d'une réponse "commande, identifiant, valeurs" : un '\r' final est coupé
        /// et une valeur en erreur vaut 0, pour que le tableau garde ses positions.
        /// </summary>
        protected static uint[] ValeursReponse(String[] t_r, string cmd)
        {
            // The first two fields of t_r are skipped, so it needs at least two items:
            // {"cmd","id","1A","FF\r"} gives {26, 255}; a field that is neither hex nor contains
            // "erreur!" makes uint.Parse throw.
            uint[] t = new uint[t_r.Length - 2];
            for (int i = 0; i < t.Length; i++)
            {
                string s = t_r[i + 2];
                if (s.Contains("\r"))
                {
                    s = s.Substring(0, s.IndexOf('\r'));
                }
                if (s.Contains("erreur!") == false)
                {
                    t[i] = uint.Parse(s, System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    Console.WriteLine("Erreur " + cmd + "[" + i + "]");
                    t[i] = 0;
                }
            }
            return t;
        }

       

        #region gestion des parametre et des gain

        /// <summary>
        /// Offers the parameter to each entry in turn and stops at the first that accepts it; with
        /// no entry accepting it, or no entries, the result is false.
        /// </summary>
        public bool SetParamCalcul(string n, decimal d)
        {
            bool v_ret = false;
            foreach (EpValeur v in _a_ep_valeur)
            {
                v_ret = v.SetParamCalcul(n, d);

                if (v_ret)
                {
                    break;
                }
            }

            return v_ret;
        }

        /// <summary>
        /// d is passed by reference to each entry tried, and the loop stops at the first that
        /// reports the parameter.
        /// </summary>
        public bool LitParamCalcul(string n, ref decimal d)
        {
            bool v_ret = false;
            foreach (EpValeur v in _a_ep_valeur)
            {
                v_ret = v.LitParamCalcul(n, ref d);
                if (v_ret)
                {
                    break;
                }
            }
            return v_ret;

        }

        /// <summary>
        /// Gain of the first entry with that name, or 0.0 when no entry matches.
        /// </summary>
        public double LitGainEp(string n)
        {

            foreach (EpValeur v in _a_ep_valeur)
            {
                if (v.Nom == n)
                {
                    return v.gain;
                }

            }
            return 0.0;
        }
        #endregion
    }
}
