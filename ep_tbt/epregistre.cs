/*
 * Binds RegistreEp to an FPGA address, builds the text commands that write and read it, and parses
 * replies whose address matches. Any access or format it does not handle falls back to the base
 * class. AdcFpga is a read-only 16-bit register at 0x40 + 2*num that turns its raw count into an
 * offset signed value and a unit-scaled decimal for ListView rows.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace ep_tbt
{

    public class RegistreFpga : RegistreEp
    {
        private int _adr;


        public RegistreFpga() : base ("FPGA")
        {
            _adr=0;
        }

        public RegistreFpga(string n, int adr, string u, type_param t, access a, uint v = 0)
            : base (n,"FPGA",u, t, a, v)
        {
            _adr = adr;
        }

        public RegistreFpga(string n, int adr, access a,EpValeur[] tab_val)
            : base(n,"FPGA",a, tab_val)
        {
            _adr = adr;
        }

        //------------------------------XML-------------
        [XmlElement("Adr")]
        public string HexAdr{
        // Stored in XML as lowercase hex without a prefix, so 26 becomes "1a". The setter parses
        // hex, so "1A" also reads as 26.
        get{return _adr.ToString("x");}    
        set{_adr=int.Parse(value,System.Globalization.NumberStyles.HexNumber);}
    }
    //--------
    [XmlIgnore]
    public int Adr{
        get{return _adr;}
        set{_adr=value;}
    }
    //-------------------------------
    public override string WriteEP()
    {
        // Only ALL or Write access builds a command: 8-bit gives "fpga writeB 08 <value>", 16-bit
        // a single writeW or divmli, and several 16-bit values a wbloc. Other types return "" and
        // log an error.
        if (Access == access.ALL || Access == access.Write)
        {
            string t_s = "fpga ";

            switch (Type)
            {
                case type_param.ENTIER_8:
                    t_s += "writeB " + _adr.ToString("X2")+" "+ ValeurS;
                    update = false;
                    break;
                case type_param.ENTIER_16:
                    if (NbValeur == 1)
                    {
                        t_s = WriteEntier16();
                    }
                    else
                    {
                        t_s = writebloc();
                    }
                   
                    update = false;
                    break;
                default:
                    t_s = "";
                    Console.WriteLine("Write Ep error");
                    break;
            }
            // update is cleared for every type, including the one that returns "".
            update=false;
            return t_s;
        }
      
        return base.WriteEP();
    }
    //------------
    public override string ReadEp()
    {
        // 8-bit counts use lowercase hex without padding and 16-bit counts use two uppercase
        // digits, so NbValeur 10 gives "readB 40 a" or "readW 40 0A".
        if (Access == access.ALL || Access == access.Read)
        {
            string t_s = "fpga ";
            switch (Type)
            {
                case type_param.ENTIER_8:
                    if (NbValeur == 1)
                    {
                        t_s += "readB " + _adr.ToString("X2");
                    }
                    else
                    {
                        t_s += "readB " + _adr.ToString("X2") + " " + NbValeur.ToString("x");
                    }
                    break;
                case type_param.ENTIER_16:
                    if (NbValeur == 1)
                    {
                        t_s += "readW " + _adr.ToString("X2");
                    }
                    else
                    {
                        t_s += "readW " + _adr.ToString("X2") + " " + NbValeur.ToString("X2");
                    }
                    break;
                default:
                    t_s = "";
                    Console.WriteLine("Read Ep error");
                    break;
                    
            }
            
            return t_s;
        }
       
        return base.ReadEp();
    }
    //----------------------------
    public override bool UpDateRead(string[] t_r)
    {
        // Accepts words such as "fpga 40 0412", with no '=' in the first word. The second word is
        // the hex address, and the rest are hex values. A non-hex address throws FormatException.
        if ((!t_r[0].Contains<char>('=')) && (t_r[0].Contains("fpga"))&&(t_r.Length>=3))
        {
						int adr=int.Parse(t_r[1],System.Globalization.NumberStyles.HexNumber);
						if ((adr == _adr)&&(Access==access.Read || Access==access.ALL))
						{
							// A single value goes to Valeur: "0412" gives 1042.
							if (t_r.Length == 3)
							{
								Valeur = uint.Parse(t_r[2], System.Globalization.NumberStyles.HexNumber);
							}
							else
							{
								// Several values fill tab_valeur in order. A trailing '\r' is cut,
								// and an empty word or one containing "erreur!" becomes 0.
								int n_b = t_r.Length-2;
				
								
								if (n_b > 0)
								{
									 uint[] t_val = new uint[n_b];
									for (int i = 0; i < n_b; i++)
									{
										string s = t_r[i+2];

										if (s.Contains<char>('\r'))
										{
											s = s.Substring(0, s.IndexOf('\r'));
										}
										if ((!String.IsNullOrEmpty(s)) && (!s.Contains("erreur!")))
										{
											t_val[i] = uint.Parse(s, System.Globalization.NumberStyles.HexNumber);
										}
										else
										{
											t_val[i] = 0;
										}
										
									}
									tab_valeur = t_val;
		
								}
								
		
							}
							// Returning true tells TraiteRecep to stop offering the reply to other
							// registers.
							return true;
						}
        }
				 return base.UpDateRead(t_r);

    }
    //----------------------------
    private string WriteEntier16()
    {
        string t_s = "";

        switch (Nom)
        {
            
            case "div_mli":
                t_s = "divmli "+ this.ValeurS;
               break;
            default:
                // Only the register named div_mli uses its own "divmli" command; other 16-bit
                // single values use writeW.
                t_s = "fpga writeW " + this.Adr.ToString("X2") + " " + this.ValeurS;
                break;
        }

        return t_s;
    }
    //-----------------------------
    private string writebloc()
    {
        // Address and count are two uppercase hex digits each, followed by the value text.
        string t_s= "fpga wbloc " + this.Adr.ToString("X2")+" "+this.NbValeur.ToString("X2")+" "+this.ValeurS;
        return t_s;
    }

}

    class AdcFpga : RegistreFpga
    {
        /// <summary>
        /// Raw readings are centred on 0x0400 and normalised by 0x0800.
        /// </summary>
        const int adr_base_adc = 0x40;
        const int valeur_max = 0x0800;
        const int decalage = 0x0400;
        const double gain_adc = 10 * 10240;

        string _nom;
        decimal gain;

        /// <summary>
        /// Channel num sits at 0x40 + 2*num, so adc3 is at 0x46. The unit sets the gain: "V" gives
        /// 164.74, "A" gives 64, and anything else gives 1.
        /// </summary>
        public AdcFpga(int num,string n,string u)
            : base ("adc" + num.ToString(), adr_base_adc+2*num,u, type_param.ENTIER_16, access.Read,0)
        {
            _nom = n;
            if (u == "V")
            {
                gain = new decimal(164.74);
            }
            else if(u=="A")
            {
                gain = new decimal(64);
            }
            else
            {
                gain = new decimal(1);
            }
        }
        //--------------------------------
        public short ValeurShort
        {
            get
            {
                // Removes the offset: raw 0x412 gives 18 and raw 0 gives -1024. A raw value above
                // 0x83FF overflows Int16 and throws.
                int val =Convert.ToInt32( Valeur);
                val -= decalage;
                return Convert.ToInt16(val);
            }
        }
        //-------------------------------
        public decimal ValeurDeci{
        get{
            // 18/2048*164.74 ≈ 1.45 for a "V" channel.
            decimal val = ValeurShort;
            val /= valeur_max;
            val *= gain;
            return val;
           }
        }
        //------------------------------
        public override ListViewItem LValeur(string s)
        {
            // The row holds the label, the raw text, the offset count, and the scaled value with
            // tab_unite[0]; list_valeur builds the same row labelled with the channel name.
            ListViewItem l_v = new ListViewItem(s);
			ListViewItem.ListViewSubItem l_vs1 = new ListViewItem.ListViewSubItem();
			ListViewItem.ListViewSubItem l_vs2 = new ListViewItem.ListViewSubItem();
            ListViewItem.ListViewSubItem l_vs3 = new ListViewItem.ListViewSubItem();

            
            l_vs2.Text =  ValeurShort.ToString();
            l_vs1.Text = ValeurS;
            l_vs3.Text = ValeurDeci.ToString("0.00") +" "+ tab_unite[0];
            l_v.SubItems.Add(l_vs1);l_v.SubItems.Add(l_vs2);l_v.SubItems.Add(l_vs3);
            return l_v;
        }
		public override ListViewItem list_valeur {
			get {
				ListViewItem l_v = new ListViewItem(_nom);
				ListViewItem.ListViewSubItem l_vs1 = new ListViewItem.ListViewSubItem();
				ListViewItem.ListViewSubItem l_vs2 = new ListViewItem.ListViewSubItem();
				ListViewItem.ListViewSubItem l_vs3 = new ListViewItem.ListViewSubItem();

            
				l_vs2.Text =  ValeurShort.ToString();
				l_vs1.Text = ValeurS;
				l_vs3.Text = ValeurDeci.ToString("0.00") +" "+ tab_unite[0];
            
				l_v.SubItems.Add(l_vs1);l_v.SubItems.Add(l_vs2);l_v.SubItems.Add(l_vs3);
				return l_v;
			}
		}
    
    //----------------------------
    }

}
