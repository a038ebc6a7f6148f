/*
 * Holds the start address and length of one Modbus register range, written to XML as the elements
 * Addresse and Len; both are zero until set.
 */
using System.Xml.Serialization;
namespace ep_tbt.ModBus
{
    /// <summary>
    /// classe pour contenir une la plage d'un registre modbus
    /// </summary>
    public class PlageRegistreModbus
    {
        uint _adresse;
        uint _len;

        public PlageRegistreModbus()
        {
            _adresse = 0;
            _len = 0;
        }

        [XmlElement("Addresse")]
        public uint Address
        {
            get { return _adresse; }
            set 
            { 
                _adresse = value;
            }
        }

        [XmlElement("Len")]
        public uint Len
        {
            get { return _len; }
            set { _len = value; }
        }
    }
}
