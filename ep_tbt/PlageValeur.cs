/*
 * XML-serializable named range whose MIN and MAX bounds default to 0 and are read back as decimals
 * through VMin and VMax.
 */
using System.Xml.Serialization;

namespace ep_tbt
{
	public class PlageValeur
	{
		private string _nom;
		private decimal v_min;
		private decimal v_max;
		
		public PlageValeur()
		{
			_nom="";
			v_max =0;
			v_min = 0;
		}

		[XmlElement("Nom")]
		public string Nom
		{
			get
			{
				return _nom;
			}
			set
			{
				_nom = value;
			}
		}
		
		[XmlElement("MAX")]
		public string vmax
		{
			get
			{
				return v_max.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			set
			{
				// Parses with the invariant culture, so "1.5" is read the same on every locale; an
				// unparsable or null string throws.
				v_max = decimal.Parse(value,System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		
		[XmlElement("MIN")]
		public string vmin
		{
			get
			{
				return v_min.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			set
			{
				v_min = decimal.Parse(value,System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		[XmlIgnore]
		public decimal VMax
		{
			get
			{
				return v_max;
			}
		}

		[XmlIgnore]
		public decimal VMin
		{
			get
			{
				return v_min;
			}
		}

    }
}
