/*
 * Exposes a ConfXY through the IOscillo interface, with every property reading from or writing to
 * that configuration object. Changes therefore reach anyone holding the same ConfXY, and replacing
 * conf switches the whole view to another object.
 */
using System.Windows.Forms;

namespace ep_tbt {
	public class XYOscillo : IOscillo {
		ConfXY _conf;

		public XYOscillo() {
			_conf=new ConfXY();
		}

		public XYOscillo(ConfXY c) {
			_conf = c;
		}
        //------------------------
		public bool AxeYVisible(string u) {
			// The Y axis is shown only for an exact, case-sensitive match with the configured
			// unit.
			if (_conf.Unite == u) {
				return true;
            }
			return false;
        }
        //------------------------
		public string Nom {
		    get { return _conf.Nom; }
		    set { _conf.Nom = value; }
	    }
        //------------------------
		public int ArgCouleur {
		    get { return _conf.ArgCouleur; }
		    set { _conf.ArgCouleur = value; }
	    }
        //------------------------
		public System.Drawing.Color couleur {
    		get {
				int arg = _conf.ArgCouleur;
				// Only the low 24 bits are used, as red, green and blue, and the result is opaque.
				// For example, 0x12FF8000 gives r=0xFF, g=0x80, b=0x00, and the top byte 0x12 is
				// ignored.
				int r = (arg & 0xFF0000) >> 16;
				int g = (arg & 0xFF00) >> 8;
				int b = (arg & 0xFF);

				return System.Drawing.Color.FromArgb(r, g, b);
			}
		}
        //------------------------
		public int Rang {
		    get { return _conf.Rang; }
		    set { _conf.Rang = value; }
	    }
        //------------------------
		public string Unite {
		    get { return _conf.Unite; }
		    set { _conf.Unite = value; }
	    }
        //------------------------
		public IConf conf {
		    get { return _conf; }
		    // `as` yields null for any IConf that is not a ConfXY, and from then on every member
		    // that reads _conf throws NullReferenceException.
		    set { _conf = value as ConfXY; }
	    }
        //------------------------
		public bool Enable {get {return _conf.Visible;   } }
	    //------------------------
		public bool IsUniteXTime{get{return false;}}
//==============class=================
	}
}
