/*
 * Opens one module's USB serial port as soon as it is constructed and passes each block of bytes
 * that arrives to the OnReceiving subscribers. If the open fails, the constructor throws nothing:
 * it logs the message to the console and records Erreur, so callers must check etat. DataReceived
 * copies exactly the bytes read into a new array. Dispose closes the port and records Ferme, but
 * only when the port is open.
 */
using System;
using System.IO.Ports;
using ep_tbt.usb;

namespace ep_monitor.com_usb
{
    /// <summary>
    /// Etat du port série d'un module
    /// </summary>
    public enum EtatCom { Ouvert, Erreur, Ferme }

    /// <summary>
    /// Module EP sur un port série USB CDC : 115200 bauds, 8 bits, sans parité, un stop, comme
    /// AtSamba. Chaque bloc lu est remis par OnReceiving.
    /// </summary>
    public class CdcModule : ISerialModule, IDisposable
    {
        private SerialPort _serialPort;
        private string _port;
        private EtatCom _etat;

        public event EventHandler<DataStreamEventArgs> OnReceiving;

        public CdcModule(uint pid, string port)
        {
            _port = port;
            _serialPort = new SerialPort(port, 115200, Parity.None, 8, StopBits.One);
            _serialPort.Handshake = Handshake.None;
            _serialPort.RtsEnable = true;
            _serialPort.DtrEnable = true;
            _serialPort.ReadTimeout = 100;
            _serialPort.WriteTimeout = 100;
            _serialPort.DataReceived += new SerialDataReceivedEventHandler(DataReceived);
            try
            {
                _serialPort.Open();
                _etat = EtatCom.Ouvert;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + " Erreur cdc open " + port);
                _etat = EtatCom.Erreur;
            }
        }
        public string Port { get { return _port; } }
        public EtatCom etat { get { return _etat; } }

        void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int nb = _serialPort.BytesToRead;
            if (nb > 0)
            {
                byte[] buffer = new byte[nb];
                // Read can return fewer bytes than BytesToRead announced, so the block is cut to
                // the count actually read: 12 announced and 8 read gives an 8-byte block.
                nb = _serialPort.Read(buffer, 0, nb);
                Array.Resize(ref buffer, nb);
                // SerialPort raises DataReceived on a secondary thread, so OnReceiving handlers
                // run there and must marshal any work on WinForms controls; with no subscriber the
                // block is dropped.
                if (OnReceiving != null)
                    OnReceiving(this, new DataStreamEventArgs(buffer));
            }
        }
        public void Dispose()
        {
            // A port that failed to open keeps its Erreur state after Dispose, and a second
            // Dispose does nothing.
            if (_serialPort.IsOpen)
            {
                _serialPort.Close();
                _etat = EtatCom.Ferme;
            }
        }
    }
}
