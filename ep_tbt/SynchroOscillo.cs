/*
 * Holds three settings, an integer type, a name and a decimal level, as a plain object that
 * XmlSerializer maps to elements named Type, Nom and Level.
 */
using System;
using System.Xml.Serialization;

namespace ep_tbt {
	public class SynchroOscillo
	{
		private int _type;
		private string _nom;
		private decimal _level;

		/// <summary>
		/// XmlSerializer calls this constructor, so these defaults (0, empty name, zero level)
		/// remain for any element missing from the XML.
		/// </summary>
		public SynchroOscillo()
		{
			_type=0;
            _nom = "";
    		_level= new decimal(0);
		}
  //==================================
        [XmlElement("Type")]
        public int TYPE{
			get{return _type;}   
			set{_type=value;}
		}
  //==================================
		[XmlElement("Nom")]
		public string Nom{
			get{return _nom;}
			set{_nom=value;}
		}
  //==================================
		[XmlElement("Level")]
		public decimal Level{
			get{return _level;}
			set{_level=value;}
		}
	//============================fin de classe=============
	}
}
