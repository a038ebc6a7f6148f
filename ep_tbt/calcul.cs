/*
 * Converts between engineering values and raw register counts through ICalculValeur: ConvToInt
 * goes to a count and ConvToDouble comes back, with scale factors set by named parameters.
 * CalculDegre uses a fixed linear ratio, and CalculCouple chooses among three formulas. FileOutput
 * writes log lines to the console or to a text file, optionally mirroring them into a TextBox on
 * its UI thread.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ep_tbt {
	/// <summary>
	/// Linear scale in which max_degre maps to max_inc, 180 to 255 by default.
	/// </summary>
	class CalculDegre : ICalculValeur {
		private int max_inc;
		private int max_degre;
		public CalculDegre(){
			max_inc=255;
			max_degre = 180;
		}
        /// <summary>
        /// The decimal overload only converts to double and applies the same formula.
        /// </summary>
        public uint ConvToInt(decimal d){
			return ConvToInt(Convert.ToDouble(d));
		}
  //--------------------------
		public uint ConvToInt(double v){
			
			// 90 gives 90*255/180 = 127.5, which Convert.ToUInt32 rounds to the even 128. A
			// negative result below -0.5 throws OverflowException.
			double d=v*max_inc;
			d/=max_degre;
			return Convert.ToUInt32(d);
		}
  //--------------------------
		public double ConvToDouble(uint v_reg){
			// Going back, 128 gives 180*128/255 ≈ 90.35, so a round trip can differ by up to half
			// a count.
			double d=max_degre * Convert.ToDouble(v_reg);
			d/=max_inc;
			return d;
		}
  //--------------------------
		public decimal ConvToDecimal(uint v_reg){
			return  Convert.ToDecimal(ConvToDouble(v_reg));
		}
  //--------------------------
		public double Gain {
			// Value units per count, 180/255 ≈ 0.706 by default.
			get { return (double)max_degre / max_inc; }
		}
  //--------------------------
		public string FormatDeci {
			get { return "0. "; }
		}
  //--------------------------
		public bool SetParamCalcul(string n,decimal d) {return false;}
  //--------------------------
		public void SetParamCalcul(ParamValeur[] t_p) {
			// Only the names Degre and Inc are used, parsed as invariant integers; other entries
			// are ignored, and a later duplicate overwrites an earlier one.
			for(int i=0;i<t_p.Length;i++) {
				if(t_p[i].Nom=="Degre") {
					max_degre = int.Parse(t_p[i].Valeur,CultureInfo.InvariantCulture);
                }
				if (t_p[i].Nom == "Inc") {
					max_inc = int.Parse(t_p[i].Valeur, CultureInfo.InvariantCulture);
				}
            }
        }
  //--------------------------
		public bool LitParamCalcul(string n,ref decimal d) {return false;}
  //--------------------------
		public uint MaxInc { get { return (uint)max_inc; } }
  //--------------------------
		public bool Signed { get { return false; } }
  //=====================================fin de classe================
	}
//==================================================================	
}//==================================================================


namespace ep_tbt
{
	/// <summary>
	/// Torque scaling whose formula depends on _type: 1 gives count = div*v/gain, 2 gives count =
	/// v*div, and any other value gives count = gain*div*v (with the default gain of 226.81 and
	/// div 1, 1.0 becomes 227).
	/// </summary>
	public class CalculCouple :ICalculValeur{
		private int _type;
		private double _div=1;
		private double _gain=1;

		public CalculCouple(){
			_div=1;
			_gain=226.81;
			_type=0;
		}

  //--------------------------
		public uint ConvToInt(decimal d){
			return ConvToInt(Convert.ToDouble(d));
		}

  //--------------------------
		public uint ConvToInt(double v){
			if (_type == 1) {
				return Convert.ToUInt32(_div * v / _gain);
			} else if (_type == 2) {
				return Convert.ToUInt32(v * _div);
			}
			return Convert.ToUInt32(_gain * _div * v);
		}

  //--------------------------
		public decimal ConvToDecimal(uint v_reg){
			return  Convert.ToDecimal(ConvToDouble(v_reg));
		}

  //--------------------------
		public double ConvToDouble(uint v_reg){
			// The raw count is reinterpreted as a signed int before scaling.
			int v_r=(int)v_reg;
			if (_type == 1) {
				return Convert.ToDouble((v_r*_gain) / _div);
			} else if (_type == 2) {
				return Convert.ToDouble(v_r/_div);
			}
			// With type 0 and the defaults, 227 gives 227/226.81 ≈ 1.0008.
			return Convert.ToDouble(v_r)/(_gain*_div);
		}

  //--------------------------
		public double Gain {
			// Always the product of gain and div, whatever the type.
			get{ return _gain*_div;}
		}

  //--------------------------
		public string FormatDeci {get {return "0.00 ";}}
  //--------------------------
		public bool SetParamCalcul(string n,decimal d) {
			// Names are case-sensitive; an unknown name changes nothing and returns false.
			switch (n) {
				case "CoupleMax":
					_gain = Convert.ToDouble(d);
					return true;
				case "Div":
					_div = Convert.ToDouble(d);
					return true;
				case "Type":
					_type = Convert.ToInt32(d);
					return true;
				default:
					break;
			}
			return false;
		}

  //--------------------------
		public void SetParamCalcul(ParamValeur[] t_p) {
			// Invariant-culture parsing; entries with other names are skipped, and later
			// duplicates win.
			for(int i=0;i<t_p.Length;i++) {
				
				if(t_p[i].Nom=="CoupleMax") {
					_gain = double.Parse(t_p[i].Valeur,CultureInfo.InvariantCulture);
                }
				
				if(t_p[i].Nom == "Div") {
					double d = double.Parse(t_p[i].Valeur,CultureInfo.InvariantCulture);
					if (d != 0) {
						_div = d;
					}else _div=0;
				}
				if(t_p[i].Nom == "Type") {
					_type = int.Parse(t_p[i].Valeur,CultureInfo.InvariantCulture);
				}
			}
        }
  //--------------------------
		public bool LitParamCalcul(string n,ref decimal d) {return false;}
  //--------------------------
		public uint MaxInc{
			// Fixed at 32767, independent of gain and div.
			get{return 32767;}
		}

  //--------------------------
		public bool Signed{
			get{return false;}
		}

	  //=================================Fin de classe===================
	}//==============================================================
}//=======================================================


namespace ep_tbt
{
  //==================================================================
        public class FileOutput
        {
            /// <summary>
            /// An empty path sends every WriteLine to the console instead of a file.
            /// </summary>
            private string _n_f;
            private TextBox _tw;
            public FileOutput()
            {
                _n_f = "";
                _tw = null;
            }

            /// <summary>
            /// Any file left from an earlier run is deleted, so the log starts empty; the name gets
            /// ".txt" under the user data path.
            /// </summary>
            public FileOutput(string n)
            {
                ApplicationPathUser a_p = new ApplicationPathUser("EpMonitor");
                _tw = null;//permet d'ecrire dans une TextBox
                _n_f = a_p.PathData + n +".txt";

                if (File.Exists(_n_f))
                {
                    File.Delete(_n_f);//supprime le fichier texte
                }
            }

            /// <summary>
            /// Lets AppendText be marshalled through Control.Invoke.
            /// </summary>
            private delegate void AppendTextDelegate(string s);
            /// <summary>
            /// The box is cleared when attached, and later lines are appended to it.
            /// </summary>
            public void SetTextBox(TextBox tw)
            {
                _tw = tw;
                _tw.Clear();
            }

            /// <summary>
            /// Each line in the box is followed by a newline, even when the file gets none.
            /// </summary>
            private void AppendText(string s)
            {
                _tw.AppendText(s);
                _tw.AppendText(Environment.NewLine);
            }

            public void WriteLine(string s)
            {
                if (String.IsNullOrEmpty(_n_f))
                {
                    Console.WriteLine(s);
                }
                else
                {
                    // The file is opened in append mode and closed for every line, so lines
                    // written before a crash are kept.
                    using (StreamWriter sw = new StreamWriter(_n_f, true))
                    {
                        if (_tw != null)
                        {
                            // Invoke blocks until the UI thread has appended the text, so the box
                            // and the file stay in the same order.
                            if (_tw.InvokeRequired)
                            {
                                AppendTextDelegate a_t_d = AppendText;
                                _tw.Invoke(a_t_d, new object[] { s });
                            }
                            else
                            {
                                AppendText(s);
                            }

                        }
                        // A string that already contains '\r' is written without an added line
                        // break; other strings get one.
                        if (s.Contains<char>('\r'))
                        {
                            sw.Write(s);
                        }
                        else
                        {
                            sw.WriteLine(s);
                        }
                    }
                }

            }
        }//================================end class===================
}//======================================================================
