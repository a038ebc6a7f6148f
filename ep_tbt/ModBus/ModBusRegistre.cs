using System;
using System.Xml.Serialization;

namespace ep_tbt.ModBus
{
    /// <summary>
    /// Registre modbus d'un module : son nom, son adresse et la dernière valeur lue.
    /// </summary>
    public class ModBusRegistre
    {
        public ModBusRegistre()
        {
            _name = "";
            _adresse = 0;
            _valeur = 0;
        }
        [XmlElement("Name")]
        public string Name { get { return _name; } set { _name = value; } }
        [XmlElement("Adresse")]
        public UInt32 Adresse { get { return _adresse; } set { _adresse = value; } }
        [XmlIgnore]
        public UInt32 Valeur { get { return _valeur; } }
        /// <summary>
        /// Stores the two 16-bit registers read (4 bytes, high byte first) when a is this
        /// register's address.
        /// </summary>
        public bool UpdateData(UInt32 a, byte[] data)
        {
            if (a != _adresse)
                return false;
            _valeur = 0;
            for (int i = 0; i < 4 && i < data.Length; i++)
                _valeur = (_valeur << 8) | data[i];
            return true;
        }
        private string _name;
        private UInt32 _adresse;
        private UInt32 _valeur;
    }
}
