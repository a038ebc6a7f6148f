/*
 * Holds the acquisition list of a module and the value converters used for registers.
 * ListAcquisition keeps Acquisition entries that XmlSerializer reads and writes as repeated Acq
 * elements, and answers lookups by name with a linear scan that stops at the first match.
 * EventArgsEpCmd carries a command name with either no value, a uint or a decimal, and tv tells
 * which one is set. CalculInc and CalculFrequence implement ICalculValeur: the first passes
 * integers through, and the second maps a frequency to a 15-bit magnitude with a sign bit.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace ep_tbt
{
	#region Liste des acquisitions
	/// <summary>
	/// Liste des registres associés aux acquisitions
	/// </summary>
	[XmlRoot("ListAcq", IsNullable = false)]
	public class ListAcquisition
	{
		#region variables membres
		ArrayList a_acq;
		#endregion
		#region constructeur
		public ListAcquisition()
		{
			a_acq = new ArrayList();
		}
		#endregion
		#region methodes
		/// <summary>
		/// Indique si une acquisition porte ce nom
		/// </summary>
		public bool IsExits(string n)
		{
			foreach (Acquisition acq in a_acq)
			{
				if (acq.nom == n)
					return true;
			}
			return false;
		}
		/// <summary>
		/// When no acquisition has this name, the getters below return a default (false, an empty
		/// string or 0), which cannot be told apart from a stored value.
		/// </summary>
		public bool LitSigned(string n)
		{
			bool s = false;
			foreach (Acquisition acq in a_acq)
			{
				if (acq.nom == n)
				{
					s = acq.IsSigned;
					break;
				}
			}
			return s;
		}
		public string LitUnite(string n)
		{
			string u = "";
			foreach (Acquisition acq in a_acq)
			{
				if (acq.nom == n)
				{
					u = acq.unite;
					break;
				}
			}
			return u;
		}
		public int LitRang(string n)
		{
			int r = 0;
			foreach (Acquisition acq in a_acq)
			{
				if (acq.nom == n)
				{
					r = acq.rang;
					break;
				}
			}
			return r;
		}
		Acquisition RechercheAcq(string n)
		{
			foreach (Acquisition acq in a_acq)
			{
				if (n == acq.nom)
					return acq;
			}
			return null;
		}
		public ICalculValeur LitCalcul(string n)
		{
			Acquisition acq = RechercheAcq(n);
			// Gives null both when the name is unknown and when the acquisition has no linked
			// register value.
			if (acq != null && acq.r_epv != null)
				return acq.r_epv.Calcul;
			return null;
		}
		public double LitValeurAcq(string n)
		{
			return 0;
		}
		public PlageAcq LitPlage(string n)
		{
			Acquisition acq = RechercheAcq(n);
			if (acq != null)
				return acq.plage;
			return null;
		}
		/// <summary>
		/// Retourne le nom de la mesure associée à l'acquisition
		/// </summary>
		public string LitNomMesure(string n)
		{
			string m = "";
			foreach (Acquisition acq in a_acq)
			{
				if (n == acq.nom)
				{
					m = acq.Mesure;
					break;
				}
			}
			return m;
		}
		public int LitDecal(string n)
		{
			int d = 0;
			foreach (Acquisition acq in a_acq)
			{
				if (n == acq.nom)
				{
					d = acq.Decal;
					break;
				}
			}
			return d;
		}
		#endregion
		#region accesseurs
		[XmlElement("Acq")]
		public Acquisition[] t_acq
		{
			get { Acquisition[] l = new Acquisition[a_acq.Count]; a_acq.CopyTo(l); return l; }
			// A null array leaves the current list untouched; any other array replaces it
			// completely.
			set
			{
				if (value != null)
				{
					a_acq.Clear();
					foreach (Acquisition acq in value)
						a_acq.Add(acq);
				}
			}
		}
		[XmlIgnore]
		public string[] tab_nom
		{
			get
			{
				string[] l = new string[a_acq.Count];
				for (int i = 0; i < a_acq.Count; i++)
				{
					// Gives entries such as "name (unit)"; Tab_nom_acq below gives the bare names
					// in the same order.
					l[i] = ((Acquisition)a_acq[i]).nom + " (" + ((Acquisition)a_acq[i]).unite + ")";
				}
				return l;
			}
		}
		[XmlIgnore]
		public string[] Tab_nom_acq
		{
			get
			{
				string[] l = new string[a_acq.Count];
				for (int i = 0; i < a_acq.Count; i++)
				{
					l[i] = ((Acquisition)a_acq[i]).nom;
				}
				return l;
			}
		}
		int NbMesure
		{
			get
			{
				int nb = 0;
				foreach (Acquisition acq in a_acq)
				{
					if (string.Empty != acq.Mesure)
						nb++;
				}
				return nb;
			}
		}
		[XmlIgnore]
		public Acquisition[] ListMesure
		{
			get
			{
				ArrayList a_m = new ArrayList();
				// Only acquisitions whose Mesure is not the empty string are kept; a null Mesure
				// counts as set.
				foreach (Acquisition acq in a_acq)
				{
					if (string.Empty != acq.Mesure)
						a_m.Add(acq);
				}
				Acquisition[] l = new Acquisition[a_m.Count];
				a_m.CopyTo(l);
				return l;
			}
		}
		#endregion
	}
	#endregion
	#region classe pour la gestion des evenements graphiques Command
	/// <summary>
	/// Description résumée de EventArgsEpCmd.
	/// </summary>
    public class EventArgsEpCmd : EventArgs
	{
        /// <summary>
        /// Tells which constructor built the event: AUCUN has no value, ENTIER sets Valeur and
        /// DECIMAL sets ValDecimal, while the unused value stays 0.
        /// </summary>
        public enum TypeVar { AUCUN, ENTIER, DECIMAL };
		#region accesseurs
		public string Cmd
		{
            get { return cmd; }
		}
		public uint Valeur
		{
            get { return valeur; }
		}
        public decimal ValDecimal
        {
            get { return v_d; }
        }
		
        public TypeVar tv
		{
            get { return _tv; }
		}
		#endregion
		#region variables membres
		private TypeVar _tv;
		string cmd;
		uint valeur;
        decimal v_d;


		#endregion
		#region constructeur 
		// no valeur for command
		public EventArgsEpCmd(string s)
        {
            cmd = s;
            _tv = TypeVar.AUCUN;
            valeur = 0;
            v_d = 0;
		}
		public EventArgsEpCmd(string s,decimal d)
		{
			cmd=s;
            v_d = d;
            _tv = TypeVar.DECIMAL;
        }
		public EventArgsEpCmd(string s,uint v)
		{
			cmd=s;
			valeur=v;
            _tv = TypeVar.ENTIER;
        }
		#endregion
	}
	#endregion	
	#region Classe pour la gestion des convertions entiers en double
	/// <summary>
	/// Classe incrémental pour la conversion entre double et int
	/// </summary>
	public class CalculInc:ICalculValeur
	{
		#region methodes
		public double ConvToDouble(uint r)
		{
			// The cast to int reinterprets the bits, so 0xFFFFFFFF reads back as -1; ConvToInt
			// does the reverse for negative values.
			return Convert.ToDouble((int)r);
		}
		public decimal ConvToDecimal(uint r)
		{
			return Convert.ToDecimal((int)r);
		}
		public uint ConvToInt(double d)
		{
			if(d<0.0)
			{
				// A negative value is rounded to int and its two's-complement bits are returned,
				// so -1.0 gives 0xFFFFFFFF.
				Int32 v=Convert.ToInt32(d);
				return (uint)v;
			}
			return Convert.ToUInt32 (d);
		}
		/// <summary>
		/// Convertie une vitesse en octets, noté %.3f
		/// </summary>
		/// <param name="v"></param>
		/// <returns></returns>
		public uint ConvToInt(decimal d)
		{
			return ConvToInt(Convert.ToDouble(d));
		}
	    public string FormatDeci
	    {
	        get {return "0. ";}
	    }
	    public bool SetParamCalcul(string n, decimal d)
	    {
	        return false;
	    }

	    public void SetParamCalcul(ParamValeur[] t_p)
	    {
	      
	    }
        #endregion
        public double Gain
        {
            get { return 1; }
        }

        public bool LitParamCalcul(string n, ref decimal d)
        {
            return false;
        }

        #region ICalculValeur Members

        public uint MaxInc
        {
            get { return 2047; }
        }

        public bool Signed
        {
            get { return false; }
        }
        #endregion
    }
    #endregion

	#region Calcul des frequences
	/// <summary>
	/// Conversion entre les valeurs reg et les diverses frequences
	/// </summary>
	public class CalculFrequence:ICalculValeur
	{
		const float Freq_Oscillateur=50e6f;
		#region variables membres
		double _div;
		#endregion
		#region methodes
		public uint ConvToInt(decimal d)
		{
			return ConvToInt(Convert.ToDouble(d));
		}
		
		public uint ConvToInt(double v)
		{
			uint o=0;
			// Only the magnitude is encoded here; the sign goes into bit 15 below.
			double og=v/_div;
			
			if(og<0)
				og=-og;
			
			// p = 2^31 × 256 / 50e6 × og, which is rounded and then shifted right 8 bits, so the
			// register is about og × 2^31 / 50e6. For example, 100 with _div 1 gives 1099511.6,
			// which rounds to 1099512 and shifts to 4294. An og of about 390625 or more overflows
			// Convert.ToUInt32, which throws.
			double p=1u<<31;
			p*=256;
			p/=Freq_Oscillateur;
			p*=og;
			o=Convert.ToUInt32(p);
			o=o>>8;
			 
			// Only the low 15 bits of the magnitude are kept; bit 15 is then set for a negative
			// input.
			o&=0x7fff;
			
			if(v<0)
				o|=0x8000;
			return o;
		}
		
		public decimal ConvToDecimal(uint v_reg)
		{
			return Convert.ToDecimal(ConvToDouble(v_reg));
		}
		
		public double ConvToDouble(uint v_reg)
		{
			double p=0;
			// The inverse reduces to 50e6 × magnitude / 2^31 × _div. For example, 4294 gives about
			// 99.98, because the shift dropped the fraction. A zero magnitude returns 0 without
			// applying the sign or _div.
			p=Convert.ToDouble((v_reg&0x7fff)<<8);
			if(p!=0)
			{
				p=(1u<<31)/p;
				p=Freq_Oscillateur/(256*p);
			
				if((v_reg&0x8000)!=0)
					p=-p;
				p*=_div;
			}
			return p;
		}
	    public double Gain
	    {
	        get { return 1; }
	    }
	    public string FormatDeci
	    {
	        get {return "0. ";}
	    }

	    public bool SetParamCalcul(string n, decimal d)
	    {
	        return false;
	    }


	    public bool LitParamCalcul(string n,ref decimal d)
	    {
	        return false;
	    }

	    public void SetParamCalcul(ParamValeur[] t_p)
	    {
	    }
	    #endregion
		
		#region Constructeur
		public CalculFrequence(double d)
		{
			_div=d;
		}
		#endregion

        #region ICalculValeur Members

        public uint MaxInc
        {
            get { return 0x7fff; }
        }

        public bool Signed
        {
            get { return false; }
        }
        #endregion
    }
	#endregion

}
