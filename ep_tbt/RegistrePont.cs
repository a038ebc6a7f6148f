/*
 * Register in the "Pont" group, addressed by a command word and a one-character identifier. It
 * writes itself as "command ident value", reads itself as "command ident", and accepts a response
 * whose first two tokens match those. Setting the TabEpValeur template adds that many value
 * copies, and LitTabValeur finds one of them by column and line. Access modes and responses it
 * does not handle go to RegistreEp.
 */
using System;
using System.Xml.Serialization;

namespace ep_tbt
{
	public class RegistrePont :RegistreEp
	{
		/// <summary>
		/// Character code of the identifier; 0 after the parameterless constructor.
		/// </summary>
		private ushort ident;
		private string _cmd;
        private Registre.TabEpValeur _tab;
			
		public RegistrePont():base("Pont")
		{
			ident = 0;
			_cmd = "";
            _tab = new Registre.TabEpValeur();
		}

        public RegistrePont(string n , string c, ushort id, access a, EpValeur[] tab_v)
            : base(n, "Pont", a, tab_v)
        {
            ident = id;
            _cmd = c;
            _tab = new Registre.TabEpValeur();
        }

        public RegistrePont(string n, string c, ushort id, string u, type_param t, access a, uint v = 0)
            : base(n, "Pont",u, t, a, v)
        {
            ident = id;
            _cmd = c;
            _tab = new Registre.TabEpValeur();
        }

        [XmlElement("TabEpValeur")]
        public Registre.TabEpValeur TabEp
        {
            get
            {
                return _tab;
            }
            set
            {
                _tab = value;
                if (_tab != null)
                {
                    for (int i = 0; i < _tab.Taille; i++)
                    {
                        // Taille new EpValeur copies of the template are appended after any values
                        // already held.
                        AjouteValeur(new EpValeur(_tab.ep));
                    }
                }
            }
        }
        [XmlElement("Cmd")]
        public string Cmd
        {
            get
            {
                return _cmd;
            }
            set
            {
                _cmd = value;

            }
        }

        [XmlElement("Ident")]
        public string Ident
        {
            get
            {
                return Convert.ToChar(ident).ToString();
            }
            set
            {
                // Stores the character code of the first character; the getter gives that
                // character back.
                ident = value[0];
            }
        }

        public EpValeur LitTabValeur(int c,int l)
        {
            if (_tab.IsTab)
            {
                // Only a table can be indexed by column and line; otherwise null is returned.
                int r = _tab.LitRang(c, l);
                return TabValeurEp[r];
            }
            else
            {
                return null;
            }
        }

		public override string WriteEP()
		{
			if(Access == access.ALL || Access == access.Write)
			{
				// Example: command "W", ident 'A' and ValeurS "12" give "W A 12".
				string s =_cmd +" "+ Convert.ToChar(ident)+" ";
				switch(Type)
				{
					case type_param.ENTIER_8 :
					case type_param.ENTIER_9 :
					case type_param.ENTIER_12 :
					case type_param.ENTIER_16 :
					case type_param.ENTIER_32 :
					case type_param.CARACT :
						s+= ValeurS;
						break;
					default :
						// Types without a text form give an empty string, which is still returned,
						// and the update flag is still cleared.
						s="";
						Console.WriteLine("Erreur write "+_cmd+" "+ ident.ToString());
						break;
				}
                update = false;
				return s;
			}
            else if(Access == access.Void && update == true)
            {
                // A Void register carries no value, so only "W A" is sent, once per UpdateVoid
                // call, since update is cleared here.
                update = false;
                return _cmd +" "+ Convert.ToChar(ident);
            }
            return base.WriteEP();
		}

		public override string ReadEp()
		{
			if(Access == access.ALL || Access == access.Read)
			{
				string s =_cmd +" "+ Convert.ToChar(ident);
				return s;
			}
            return base.ReadEp();
		}

		public override bool UpDateRead(string[] t_r)
		{
			if(t_r != null)
			{
				// t_r must hold at least one token. For ["W","A","12"], the command and identifier
				// match and one value token remains, so values are parsed; a matching reply with
				// no value goes to the base class.
				if(t_r[0] ==_cmd)
				{
					if(t_r.Length > 1 && t_r[1] == Convert.ToChar(ident).ToString())
					{
						//les 2 commande correspondent
						int l = t_r.Length -2;
						if(l >0)
						{
							tab_valeur = ValeursReponse(t_r, _cmd);
							return true;	
						}
					}

				}
			}
			return base.UpDateRead(t_r);
		}
	}
}
