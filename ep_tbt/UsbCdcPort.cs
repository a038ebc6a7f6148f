using System;
using System.Xml.Serialization;
namespace ep_tbt
{
    public class UsbCdcPort
    {
        string _port;
        UInt32 _pid;
        string _n_module;

        public UsbCdcPort()
        {
            // The parameterless constructor gives an invalid entry: product id 0 and both names
            // "Undef".
            _port = "Undef";
            _pid = 0;
            _n_module = "Undef";
        }

        /// <summary>
        /// Argument order is product id, port name, then module name.
        /// </summary>
        public UsbCdcPort(UInt32 p, string s,string n)
        {
            _port = s;
            _pid = p;
            _n_module = n;
        }

        public uint Pid
        {
            get { return _pid; }
            set
            {
                _pid = value;
            }
        }

        public string Port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }

        /// <summary>
        /// Returns the module name, which only the constructor can set.
        /// </summary>
        public string Pont
        {
            get { return _n_module; }
        }

        public override string ToString()
        {
            return "pid:" + _pid.ToString() + " port=" + _port + " nom=" + _n_module;
        }

        public bool IsValid
        {
            get
            {
                // Any non-zero product id counts as valid.
                if (_pid != 0)
                    return true;
                else
                    return false;
            }
        }

        public bool IsFtdi
        {
            get
            {
                // An exact, case-sensitive match on the module name decides whether the port is
                // FTDI.
                if(_n_module=="FTDI com port")
                    return true;
                else
                    return false;
            }
        }

    }
}
