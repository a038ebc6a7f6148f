/*
 * XML description of a mode: its Nom, Fpga and User strings plus a list of sub-mode names written
 * as repeated Sous_Mode elements. All three strings default to empty.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
namespace ep_tbt
{
	public class Mode
	{
       private string _nom;
		private System.Collections.ArrayList _a_s_mode;
		private string _fpga;
		private string _user;
		
		public Mode()
		{
			_nom ="";
			_fpga ="";
			_user ="";						
			_a_s_mode = new System.Collections.ArrayList();			
		}
		[XmlElement("User")]	
		public string User
		{
			get
			{
				return _user;
			}
			set
			{
				_user = value;
			}
		}
		[XmlElement("Fpga")]
		public string Fpga
		{
			get
			{
				return _fpga ;
			}
			set
			{
				_fpga = value;
			}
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
		[XmlElement("Sous_Mode")]
		public string[] tab_s_mode
		{
			get
			{
				string[] tab=new string[_a_s_mode.Count];
				_a_s_mode.CopyTo(tab);
				return tab;
			}
			set
			{
				// A null array is ignored; otherwise the list is cleared and refilled, so each
				// assignment replaces any previous sub-modes.
				if(value != null)
				{
					_a_s_mode.Clear();
					foreach(string r in value)
					{
						_a_s_mode.Add(r);
					}
				}
			}
		}
	}
}
