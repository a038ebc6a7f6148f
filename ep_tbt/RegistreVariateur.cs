using System;
using System.Xml.Serialization;

namespace ep_tbt
{
	/// <summary>
	/// classe registre variateur
	/// </summary>
	public class RegistreVariateur : RegistreEp
	{
		/// <summary>
		/// Register address sent in the "smbv" and "rmb" commands; serialized as text through the
		/// adr property.
		/// </summary>
		int _adr;		// adresse du registre variateur à lire dans le variateur

		public RegistreVariateur ()
			: base ("VAR")
		{
			_adr = 0;		// par defaut adresse 0
		}
        
		/// <summary>
		/// get ou set du champs pour la sérialisation
		/// </summary>
		[XmlElement ("Adr")]
		public string adr
		{
		    get
		    {
		        return _adr.ToString ();
		    }
		    set
		    {
		        // Int32.Parse throws on an empty or non-numeric element, so a malformed "Adr"
		        // stops deserialization.
		        _adr = Int32.Parse (value);
		    }
		}

		/// <summary>
		/// lecture de l'adresse du registre variateur à lire
		/// </summary>
		[XmlIgnore]
		public int Adr
		{
			get
			{
				return _adr;
			}
			set
			{
				_adr = value;  // on recopie la valeur
			}
		}

        /// <summary>
        /// chaine de caractères est écrire sur la pcmcia
        /// </summary>
        /// <returns></returns>
        public override string WriteEP()
        {
            // L'écrire n'a de sens que la variable est accessible en écriture
            if (Access == access.ALL || Access == access.Write)
            {
                // Clearing update before the command is built marks the value as handed over for
                // writing.
                update = false;  // la valeur recopiée dans l'objet provoque un changement
                // Write command is "smbv <address> <value>", using the value text held by the base
                // class.
                return "smbv " + _adr.ToString () + " " + ValeurS;
            }
            // Registers without write access fall back to the base class command.
            return base.WriteEP();
        }

        /// <summary>
        /// chaine de caractères à lire sur la pcmcia
        /// </summary>
        /// <returns></returns>
        public override string ReadEp()
        {
            // En lecture que si le registe est de lecture avec le cas de deux variables contigues en ecriture ordinaire rar et lecture rmb
            if(Access == access.ALL || Access == access.Read)
                return "rmb " + _adr.ToString();
            // Registers without read access fall back to the base class command.
            return base.ReadEp();
        }

		/// <summary>
		/// Analyse du retour pour les registre de type variateur
		/// </summary>
		/// <param name="t_r"></param>
		/// <returns></returns>
        public override bool UpDateRead(string[] t_r)
        {
            // réponse à ReadEp : "rmb <adresse> <valeurs en hexa>"
            if ((t_r != null) && (t_r.Length > 2) && (t_r[0] == "rmb") && (t_r[1] == _adr.ToString()))
            {
                tab_valeur = ValeursReponse(t_r, "rmb");
                return true;
            }
            return base.UpDateRead(t_r);
        }
	}

}
