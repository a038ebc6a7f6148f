/*
 * Describes one module, loaded from and saved to XML under the Module root: its name, target
 * folder, FPGA and ARM program names, and its lists of acquisitions, synchro registers, value
 * ranges, modes, variable names and registers. Registers are kept in a_l_registre, where index 0
 * holds the list read with the module and index 1 an optional extra list loaded by
 * AddListRegistre. r_registre picks the list that ListRegistre returns, and every other register
 * use goes through that property. SauveRegistre and LoadRegistre write and read that list's
 * register values in a per-module .cnf file under the user's application data folder.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using ep_tbt.synchro;
using ep_tbt.Registre;

namespace ep_tbt
{
    /// <summary>
    /// Description résumée de Module.
    /// </summary>
    [XmlRoot("Module", IsNullable = false)]
    public class Module
    {
      #region variables membres
        private string _nom;
        private ListAcquisition _l_acq;
        private ArrayList a_mode;
        private ListSyncro _l_synchro;
        private ListPlageValeur _l_plage;
        private string _p_cible;
        private string _fpga;
        private string _p_arm;
        private string _nom_prog;
        /// <summary>
        /// Index into a_l_registre of the list in use: 0 for the list read with the module, 1 once
        /// an extra list is loaded.
        /// </summary>
        private int r_registre;
        private ArrayList a_l_registre;
        private ArrayList a_nom_variable;
      #endregion

        public Module()
        {
            _nom = "";
            _p_cible = "";
            _fpga = "";
            _p_arm = "";
            _nom_prog = "";
            _l_acq = new ListAcquisition();
            a_mode = new ArrayList();
            _l_synchro = new ListSyncro();
            a_l_registre = new ArrayList();
            // The list always starts with one entry, so the ListRegistre getter has an index 0 to
            // read and XML deserialization can replace that entry.
            a_l_registre.Add(new ListRegistreEp());
            r_registre = 0;
            _l_plage = new ListPlageValeur();
            a_nom_variable=new ArrayList();
        }

      #region methodes
        /// <summary>
        /// Lit le rang de synchro
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public uint RangSynchro(string s)
        {
            return _l_synchro.LitRang(s);
        }
      #region gestion de la liste des registres
      /// <summary>
      /// Ajoute une liste de registre
      /// </summary>
      /// <param name="f"></param>
      public void AddListRegistre(string f)
      {
          // A missing file is only logged and leaves the register lists unchanged.
          if (File.Exists(f))
          {
              try
              {
                  ListRegistreEp l_reg = new ListRegistreEp();
                  // If Deserialize throws, the reader is closed and nothing is added.
                  using (TextReader tw = new StreamReader(f))
                  {
                      XmlSerializer reader = new XmlSerializer(typeof(ListRegistreEp));
                      // Call the Deserialize Method to restore the object's state.
                      l_reg = ((ListRegistreEp)reader.Deserialize(tw));
                  }
                  // An added list already loaded is replaced, so the new one takes index 1.
                  RemoveListRegistre();
                  a_l_registre.Add(l_reg);
                  r_registre = 1;
              }
              catch (Exception ex)
              {
                  // Any read or parse error is only logged. Because the old extra list is removed
                  // after deserializing, a failed load leaves the lists and the selection as they
                  // were.
                  Console.WriteLine(ex.ToString());
              }
          }
          else
          {
              Console.WriteLine("erreur charg conf: " + f);
          }
      }
      /// <summary>
      /// Supprime les registres additionnels: Ceux qui ne sont pas fournis en standard
      /// </summary>
      public void RemoveListRegistre()
      {
          // A count of 2 means an extra list is loaded; removing it switches back to the list read
          // with the module.
          if (a_l_registre.Count == 2)
          {
              a_l_registre.RemoveAt(1);
              r_registre = 0;
          }
      }
      #endregion
      //! Recherche d'un mode à partir d'une lettre en caractères majuscules
      public Mode RechercheMode(string s)
      {
          // Matches Nom exactly and case-sensitively; the first matching mode wins, and null means
          // none matched.
          Mode m = null;
          foreach (Mode m_tmp in a_mode)
          {
              if (m_tmp.Nom == s)
              {
                  m = m_tmp;
                  break;
              }
          }
          return m;
      }
      /// <summary>
      /// Recherche un calcul en fonction du nom de la mesure (acquisition) ou du nom du résultat dans ListAcquisition
      /// </summary>
      /// <param name="nom">nom spécifié dans la liste acquisition</param>
      /// <returns></returns>
      public ICalculValeur LitCalcul(string nom)
      {
          // An acquisition linked to a measure takes its calculation from the register list by
          // that measure name; otherwise the acquisition's own register value supplies it, or the
          // result is null.
          string s_n = l_acq.LitNomMesure(nom);
          if ( !string.IsNullOrEmpty(s_n))
              return ListRegistre.RechercheCalcul(s_n);
          return l_acq.LitCalcul(nom);
      }
      #endregion
      #region Accesseurs et modifieurs
      [XmlIgnore]
      public bool IsCmdAut
      {
          get
          {
              // True only when the target folder name ends with the character 1, as in "abc1"; an
              // empty name gives false.
              if (_p_cible.Length > 0)
                  if (_p_cible[_p_cible.Length - 1] == '1') return true;
              return false;
          }
      }
      [XmlIgnore]
      public string Description
      {
          get
          {
              if (_nom == "")
                  return "Pas de module présent!";
              return "Module : " + _nom;
          }
      }
      [XmlIgnore]
      public bool IsEpx110
      {
          get
          {
              // Only these two exact names count.
              if (_nom == "EPS110" || _nom == "EP110")
                  return true;
              return false;
          }
      }
      [XmlIgnore]
      public bool IsBancCharge
      {
          get
          {
              // A case-sensitive substring test, so a name containing either text anywhere counts.
              if (_nom.Contains("Bicmac") || _nom.Contains("BicSIN"))
                  return true;
              return false;
          }
      }
      [XmlIgnore]
      public bool IsLoad
      {
          get
          {
              // A module counts as loaded once its name is not empty; Description uses the same
              // test.
              if (_nom == "")
                  return false;
              return true;
          }
      }
      [XmlIgnore]
      public bool IsFpga
      {
          get
          {
              if (string.IsNullOrEmpty(fpga))
                  return false;
              return true;
          }
      }
      [XmlIgnore]
      public string PathCible
      {
          // Paths are relative and use backslashes: p_cible "A" gives cible\A\, and the FPGA and
          // ARM paths append their file names to the same folder.
          get { return "cible\\" + p_cible + "\\"; }
      }
      [XmlIgnore]
      public string PathFpga
      {
          get { return "cible\\" + _p_cible + "\\" + fpga; }
      }
      [XmlIgnore]
      public bool IsProgArm
      {
          get
          {
              if (string.IsNullOrEmpty(_p_arm))
                  return false;
              return true;
          }
      }
      [XmlIgnore]
      public string PathArmProg
      {
          get { return "cible\\" + _p_cible + "\\" + _p_arm; }
      }
      [XmlIgnore]
      public bool IsCharge
      {
          get
          {
              if (_nom_prog.Contains("ZEL"))
                  return true;
              return false;
          }
      }
      /// <summary>
      /// Nom du module
      /// </summary>
      [XmlElement("Nom")]
      public string Nom
      {
          get { return _nom; }
          set { _nom = value; }
      }
      //! Description de la carte cible (cmd_spec.xml)
      [XmlElement("Cible")]
      public string p_cible
      {
          get { return _p_cible; }
          set { _p_cible = value; }
      }
      //! Description du fpga (listFpga.xml)
      [XmlElement("Fpga")]
      public string fpga
      {
          get { return _fpga; }
          set { _fpga = value; }
      }
      [XmlElement("Arm")]
      public string p_arm
      {
          get { return _p_arm; }
          set { _p_arm = value; }
      }
      [XmlElement("Prog")]
      public string NomProg
      {
          get { return _nom_prog; }
          set { _nom_prog=value; }
      }
      //! Contient la liste des registres synchro pour le module de commande
      [XmlElement("ListSynchro")]
      public ListSyncro l_synchro
      {
          get { return _l_synchro; }
          set { _l_synchro = value; }
      }
      //! Contient la liste des registres utilises pour les acquisitions
      [XmlElement("ListAcq")]
      public ListAcquisition l_acq
      {
          get { return _l_acq; }
          set { _l_acq = value; }
      }
      //! Contient la liste des registres que l'on souhaite lire et/ou ecrire
      [XmlElement("ListRegistre")]
      public ListRegistreEp ListRegistre 
      {
          get
          {
              // Returns the list at r_registre; the as cast gives null if that entry is not a
              // ListRegistreEp.
              return a_l_registre[r_registre] as ListRegistreEp;
          }
          set
          {
              // Assignment only takes effect while the single module list is present, and then
              // replaces it; once an extra list is loaded, the value is ignored.
              if (a_l_registre.Count == 1)
              {
                  a_l_registre.RemoveAt(0);
                  a_l_registre.Add(value);
              }
          }
      }
      //! Contient tous les plages valeurs se rapportant au module
      [XmlElement("ListPlage")]
      public ListPlageValeur ListPlage
      {
          get { return _l_plage; }
          set { _l_plage = value;}
      }
      //! Liste les modes disponibles pour la tele. analyse
      [XmlElement("Mode")]
      public Mode[] l_mode
      {
          get { Mode[] l = new Mode[a_mode.Count]; a_mode.CopyTo(l); return l;}
          // A null array keeps the current modes; any other array replaces the list. NomVar below
          // follows the same rule.
          set { if (value != null)
            {
                a_mode.Clear();
                foreach (Mode m in value)
                    a_mode.Add(m);
            }
          }
      }
      //! liste les Noms de variables
      [XmlElement("NomVariable")]
      public NomVariable[] NomVar
      {
          get { NomVariable[] l = new NomVariable[a_nom_variable.Count]; a_nom_variable.CopyTo(l); return l; }
          set
          {
              if (value != null)
              {
                  a_nom_variable.Clear();
                  foreach (NomVariable m in value)
                      a_nom_variable.Add(m);
              }
          }
      }
      /// <summary>
      /// Recherche le nom de la variable
      /// </summary>
      /// <param name="n"></param>
      /// <returns></returns>
      public NomVariable RechercheVar(string n)
      {
          // Returns the first variable whose Nom matches exactly, or null.
          foreach (NomVariable Vc in a_nom_variable)
          {
              if (Vc.Nom == n)
                  return Vc;
          }
          return null;

      }
      /// <summary>
      /// Calcule la valeur de la variable
      /// </summary>
      /// <param name="nv"></param>
      /// <returns></returns>
      public double CalculMesureVar(NomVariable nv)
      {
          double valeur = 0;

          // Only variables of Type 2 are computed; any other type returns 0.
          if (nv.Type == 2)
          {

              // The product starts at 1 and the sum at 0, so operands worth 2 and 3 give 6 for *
              // and 5 for +. Any other operator leaves the result at 0.
              if (nv.CalVar.Operator == "*")
                  valeur = 1;
              foreach (string s in nv.CalVar.Operande)
              {
                  // An operand is skipped if it is not found, if its register is not a
                  // RegistrePont holding a table, or if its value is missing, so the result uses
                  // only the operands that resolve.
                  NomVariable var = RechercheVar(s);
                  if (var != null)
                  {
                      RegistrePont reg = ListRegistre.Recheche(var.Registre, "") as RegistrePont;
                      if (reg != null && reg.TabEp.IsTab)
                      {
                          // Each operand reads column 0 of its register table at the variable's
                          // Ligne row, and its value is scaled by the variable's first
                          // MesureVariable.
                          EpValeur epv = reg.LitTabValeur(0, var.Ligne);
                          if (epv != null)
                          {
                              MesureVariable m = var.tab_mv[0];
                              switch (nv.CalVar.Operator)
                              {
                                  case "*":
                                      valeur *= m.LitValeurDouble(epv.Valeur);
                                      break;
                                  case "+":
                                      valeur += m.LitValeurDouble(epv.Valeur);
                                      break;
                              }
                          }
                      }
                  }
              }
          }

          return valeur;
      }
      /// <summary>
      /// Retourne le nom de la variable à partir du nom 
      /// </summary>
      /// <param name="n"></param>
      /// <returns></returns>
      public string RechercheVariable(string n)
      {
          foreach (NomVariable Vc in a_nom_variable)
          {
              if (Vc.Nom == n)
                  return Vc.Variable;
          }
          // An unknown name returns an empty string.
          return "";
      }

      /// <summary>
      /// Sauvegarde les valeurs des registres associés au module
      /// </summary>
      public void SauveRegistre()
      {
          ApplicationPathUser p_user = new ApplicationPathUser("EpMonitor");
          // The file is <ApplicationData>\telvoro\EpMonitor\<Nom>.cnf; constructing
          // ApplicationPathUser creates the folders if needed.
          string fichier = p_user.PathData + _nom + ".cnf";
          
          ListSauveRegister l_sr = new ListSauveRegister();
          l_sr.tab_reg = ListRegistre.s_registre;
          // With no registers to save, nothing is written and any existing file is kept.
          if (l_sr.tab_reg.Length > 0)
          {
              try
              {
                  XmlTextWriter tw_xml = new XmlTextWriter(fichier, System.Text.Encoding.UTF8);
                  XmlSerializer s_xml = new XmlSerializer(typeof(ListSauveRegister));
                  s_xml.Serialize(tw_xml, l_sr);
                  tw_xml.Close();

              }
              catch (System.Exception ex)
              {
                  Console.WriteLine(ex.ToString());
              }
          }
      }
      /// <summary>
      /// Charge la liste des registres associés au module
      /// </summary>
      public void LoadRegistre()
      {
          ApplicationPathUser p_user = new ApplicationPathUser("EpMonitor");
          string fichier = p_user.PathData + _nom + ".cnf";
          // A missing file leaves the register values unchanged.
          if (File.Exists(fichier))
          {
              ListSauveRegister l_sr=new ListSauveRegister();
              try
              {
                  XmlSerializer s_xml = new XmlSerializer(typeof(ListSauveRegister));
                  using (XmlTextReader tw_xml = new XmlTextReader(fichier))
                  {
                      // With no resolver, external DTDs or entities referenced by the file are not
                      // fetched.
                      tw_xml.XmlResolver = null;
                      l_sr = (ListSauveRegister)s_xml.Deserialize(tw_xml);
                  }
                  // Values go into the list currently selected, which is the extra list when one
                  // is loaded; a parse error is logged and nothing is applied.
                  ListRegistre.LoadSauveValeur(l_sr);

              }
              catch (System.Exception ex)
              {
                  Console.WriteLine(ex.ToString());
              }
          }
      }
       #endregion 
    }
}
