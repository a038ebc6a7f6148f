/*
 * Drives one target module over a text command link. It holds a Module description read from XML
 * and a QueueCommande of pending text commands. Methods build command strings, queue them, and
 * raise OnSendCmd when the queue head is waiting. The handler calls SendCmd to transmit the head,
 * and the reply goes to TraiteRecep, which parses request replies into the module's registers and
 * only then removes the head. Register writes, updates and single reads run only when
 * RegistreAccess is true.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace ep_tbt {
    public class Zep230  {

        #region "variable"
        public const float Freq_Oscillateur = 50e6f;

        /// <summary>
        /// Gates WriteRegistres, UpdateRegistre and ReadRegistre(string); it starts false, so these
        /// do nothing until RegistreAccess is set.
        /// </summary>
        private bool reg_access;

        private byte _rc_commande;
        private byte _rc_orgine;
        private byte _ctrl_pwm;
        private byte _ctrl_igbt;

        private Module _module;
        private QueueCommande q_cmd;

        public event EventHandler OnSendCmd;
        #endregion

        //-----------------------------------------------
        public Zep230()
        {
		    _module=new Module();
        
            q_cmd = new QueueCommande();
    
            _rc_orgine =0;
            _rc_commande= 0;
            _ctrl_igbt =0;
            _ctrl_pwm =0;
            reg_access = false;
        }    

        //-----------------------------------------------
        public void LoadConf(string str_conf,string cible) {

            // str_conf must end with a path separator: "base\\" with cible "X" gives
            // base\conf\X.xml.
            string str_f = str_conf + "conf\\" + cible+".xml";

             if (File.Exists(str_f)) {
                Console.WriteLine("chargement conf: "+str_f);
                try {

                    using (TextReader t_tb = new StreamReader(str_f))
                    {
                        XmlSerializer t_xml = new XmlSerializer(typeof(Module));
                        XmlReaderSettings x_s = new XmlReaderSettings();
                        // DTDs are skipped and no external resource is resolved while the module
                        // description is read.
                        x_s.DtdProcessing = DtdProcessing.Ignore;
                        x_s.XmlResolver = null;

                        // Deserialize throws before the assignment, so on any error only the
                        // console message appears and _module keeps its previous object.
                        _module = (Module)t_xml.Deserialize(XmlReader.Create(t_tb, x_s));
                    }
                } catch (Exception ex) {
                    Console.WriteLine(ex.ToString());
				}
			}else {
				Console.WriteLine("erreur charg conf: "+str_f);
			}
		}
	
        //-----------------------------------------------
        public bool CanSend { get{
                if ((q_cmd.NbCmd > 0) && (q_cmd.IsWait))
                {
                    return true;
                }
                return false;
        } }
		
        //-----------------------------------------------
        public string SendCmd() {
           
            string r = "";
            
            if ( q_cmd.NbCmd > 0) {
 
                // Sends the head without removing it; it stays queued until TraiteRecep receives a
                // reply it accepts. With an empty queue the result is "".
                CommandeEP t_c = q_cmd.CmdEp;
                r = t_c.Send();
            }

            return r;
        }
		
        //-----------------------------------------------
		public void RunPont(bool b) {
			if (b) {
				AjouteCmd("e_pont 1", CommandeEP.Type_c.MISSIVE);
			} else {
				AjouteCmd("e_pont 0", CommandeEP.Type_c.MISSIVE);
			}
		}
	
        //-----------------------------------------------
        public bool SetParam(string p) {
            bool t = false;
            double val= 0;
            // The first space-separated word selects the action. An empty string splits into one
            // empty word and falls to the default branch, which returns false.
            string[] t_s= p.Split(' ');

            if (t_s.Length >= 1) {
                switch (t_s[0]) {
                   
                    case "mode":
                        t = true;
                        break;
                    case "rc":
                        // Without a value nothing is sent and the call returns false.
                        if (t_s.Length < 2)
                            break;
                        // The value is a percentage scaled to a byte: "rc 50" gives 0.5, then
                        // 127.5, and Convert.ToByte rounds to the even 128, sent as "80". Values
                        // above 100 or below 0 throw OverflowException, and the number is parsed
                        // with the current culture.
                        val = double.Parse(t_s[1]);
                        val /= 100;
                        val *= 255;
                        _rc_commande = Convert.ToByte(val);
                        t = true;
                        AjouteCmd("fpga write 08 " + _rc_commande.ToString("X2"), CommandeEP.Type_c.MISSIVE);
                        break;
                    case "origin":
                        t = true;
                        // Queues nothing; only the value reported later by ConfRc changes.
                        _rc_commande = _rc_orgine;
                        break;
                    case "status":
                        t = true;
                        // Three read requests are queued in this order, and each reply is matched
                        // to a register in TraiteRecep.
                        AjouteCmd("fpga read 0", CommandeEP.Type_c.REQUETE);
                        AjouteCmd("fpga read 2", CommandeEP.Type_c.REQUETE);
                        AjouteCmd("fpga read 4", CommandeEP.Type_c.REQUETE);
                        break;
                    default:
                        Console.WriteLine(" param indéterminé " + p);
                        break;
                }
            }
          
            return t;

        }
        //-----------------------------
		public void TraiteRecep(string result) {
	       
            // Acts only on a queued command. If IsOk is false, the head stays queued and the error
            // is logged.
            if ( q_cmd.NbCmd > 0) {
			
                if ( q_cmd.IsOk) {
                    if (q_cmd.IsRequete && (!q_cmd.IsTransfer)) {
                        string s="";

                        if (result.Contains<char>('\r')) {
                            // Only the first line of the reply is parsed, and extra carriage
                            // returns are logged with their count.
                            s = result.Substring( 0,result.IndexOf('\r'));
                        } else {
                            s = result;
                        }
						
                        int t=result.Count<char>(f=>f=='\r');
			
                        if (t > 1) {
                            Console.WriteLine("pb rx ="+t.ToString()+" "+s);
                        }

						if ( s.Contains<char>('\r')) {
							s= s.Substring(0, s.IndexOf('\r'));
						}

						// The reply words are offered to each register in list order, and the
						// first register whose UpDateRead accepts them stops the search.
						string[] t_r=s.Split(' ');

						
                        foreach(RegistreEp r in _module.ListRegistre.tab_param)
                        {
                            if(r.UpDateRead(t_r))
                            {
                                break;
                            }
                        }
                    }

                    // The head is removed even for messages and transfers, so the next queued
                    // command becomes the head.
                    q_cmd.EffaceTop();
                } else {
                    Console.WriteLine("Erreur commande");
				}
			} 
        }
        //--------egalement
        public Module module{ get { return _module; } }

        //-----------------------------
        public QueueCommande queue_cmd {
            get {
                return q_cmd;
            }
        }

        //--------------------------------------
        public ListRegistreEp ListRegistre { get {
            return _module.ListRegistre;
        } }
		
        //-----------------------------
        public void ReadPont(int num)
        {
            // 0 queues "ver" and 1 queues "fpga read 0"; any other number queues nothing.
            switch (num)
            {
                case 0:
                    AjouteCmd("ver", CommandeEP.Type_c.REQUETE);
                    break;
                case 1:
                    AjouteCmd("fpga read 0", CommandeEP.Type_c.REQUETE);
                    break;
                default:
                    break;
            }
        }
        //---------------------------
        public void RazDefaut()
        {
            _module.ListRegistre.UpdateVoid("RAZ_def");
        }
        //---------------------egalement
        public string ConfRc
        {
            get
            {
                // Builds the command text only and does not queue it; the byte is always two
                // uppercase hex digits, as in "fpga write 08 80".
                return "fpga write 08 " + _rc_commande.ToString("X2");
            }
        }
		
        //--------------------------
        public string ConfPwm
        {
            get
            {
                return "fpga write 11 " + _ctrl_pwm.ToString("X2");
            }
        }
		
        //-----------------------
        public string ConfIgbt
        {
            get
            {
                return "fpga write 12 " + _ctrl_igbt.ToString("X2");
            }
        }
		
        //---------------------------
        public bool RegistreAccess
        {
            get { return reg_access; }
            set { reg_access = value; }
        }
		
        //-------------------------
        public void WriteRegistres()
        {
            // All strings from tabwrite are queued first, and the send event is raised at most
            // once after the batch.
            if (reg_access) {
                string[] t_r = _module.ListRegistre.tabwrite;
                if(t_r.Length>0){
                    foreach (string s in t_r)
                    {
                        q_cmd.AjouteCommande(s, CommandeEP.Type_c.MISSIVE);
                    }
                    SendCmdEp();
                }
            }
        }
        //---------
        public void UpdateRegistre()
        {
            if (reg_access) {
                string[] t_r = _module.ListRegistre.tabUpdate;
                if (t_r.Length > 0) {
                    foreach (string s in t_r) {
                        q_cmd.AjouteCommande(s, CommandeEP.Type_c.MISSIVE);
                    }
                    SendCmdEp();
                }
            }
        }
        //---------
        public void ReadRegistre(string nom)
        {
            if (reg_access) {
                RegistreEp t_r = _module.ListRegistre.LitRegistre(nom);
                if (t_r != null && t_r.IsRead) {
                    q_cmd.AjouteCommande(t_r.ReadEp(), CommandeEP.Type_c.REQUETE);
                    SendCmdEp();
                }

            }
        }
        //-----------
        public void ReadRegistre()
        {
            // Unlike the overload that takes a name, this one queues reads regardless of
            // RegistreAccess.
            string[] t_r = _module.ListRegistre.tabread;
                if (t_r.Length > 0) {
                    foreach (string s in t_r) {
                        q_cmd.AjouteCommande(s, CommandeEP.Type_c.REQUETE);
                    }
                    SendCmdEp();
                }
        }
        //-----------------------
        private void SendCmdEp() {
            // If the head is not waiting, no event is raised here.
            if (q_cmd.IsWait) {
                if (OnSendCmd != null) {
                    OnSendCmd(this, new EventArgs());
                }
            }
        }
        //--------
        public void RazCommande() { q_cmd.Raz(); }

        //---------
        public void AjouteCmd(string s, CommandeEP.Type_c t)
        {
            // The event fires after every single addition whenever the head is waiting, so a
            // subscriber may be called repeatedly while commands accumulate.
            q_cmd.AjouteCommande(s, t);
            if (q_cmd.IsWait)
            {
                if (OnSendCmd != null)
                {
                    OnSendCmd(this, new EventArgs());
                }
            }
        }
        //--------------------------
        public void AjouteCmdEp(CommandeEP c_ep)
        {
            q_cmd.AjouteCommande(c_ep);
            if (q_cmd.IsWait)
            {
                if (OnSendCmd != null)
                {
                    OnSendCmd(this, new EventArgs());
                }
            }
        }
        //------------------
        public bool IsDefaut { get {
			// The rule depends on the module name. For the five EP and EPS names, bit 0 of
			// def_fpga is masked out: def_fpga 0x01 with def_pont 0 means no fault, while 0x03
			// means a fault. For EM300 and EMS300, both fields must be zero. For every other name,
			// def_fpga must equal 0x41 exactly and def_pont must be 0.
			if((module.Nom=="EPS130")||(module.Nom=="EP130")||(module.Nom=="EPS120")||(module.Nom=="EP120")||(module.Nom=="EPS110")) {
				uint t = ListRegistre.LitValeurParam("etat", "def_fpga")&0XFE;
				if ((t == 0) && (ListRegistre.LitValeurParam("etat", "def_pont")==0) ){
					return false;
				}else {
					return true;
				}
			}else if((module.Nom=="EM300")||(module.Nom=="EMS300")) {
				 uint t = ListRegistre.LitValeurParam("etat_alim", "defaut_Alim");
				 uint u = ListRegistre.LitValeurParam("etat_alim", "def_fpga");
				 if ((t == 0) && (u==0)){
					return false;
				}else {
					return true;
				}
			}else {
				if (0x41 == (ListRegistre.LitValeurParam("etat", "def_fpga")) &&
				(0 == ListRegistre.LitValeurParam("etat", "def_pont"))) {
								return false;
				}else {
					return true;
				}
			}
		} }
		
    }
}
