/*
 * Opens a serial port at 115200 baud, 8 data bits, no parity and one stop bit when constructed,
 * and offers text and byte writes over it. Failures to open or write are caught and printed to the
 * console rather than thrown. If the open fails, the object is still returned with a closed port,
 * and later writes print their error in the same way. Dispose closes the port only if it is open.
 * Incoming bytes are read by the DataReceived handler, which SerialPort raises on its own event
 * thread.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Xml.Serialization;

namespace ep_tbt
{
    public class AtSamba : IDisposable
    {
        private ArrayList a_cmd;
        private SerialPort _serialPort;

        public AtSamba(string _port)
        {
            a_cmd = new ArrayList();
            Console.WriteLine("samba open " + _port);
            if (_serialPort == null)
            {
                _serialPort = new SerialPort(_port, 115200, Parity.None, 8, StopBits.One);
            }

            if (_serialPort.IsOpen == false)
            {
                _serialPort.Handshake = Handshake.None;
                _serialPort.RtsEnable = true;
                _serialPort.DtrEnable = true;
                _serialPort.WriteBufferSize = 1024;
                _serialPort.ReadBufferSize = 1024;
                // With 100 ms timeouts, a write that cannot finish in time raises a
                // TimeoutException, which the Write methods catch and print.
                _serialPort.ReadTimeout = 100;
                _serialPort.WriteTimeout = 100;

                _serialPort.DataReceived += new SerialDataReceivedEventHandler(DataReceived);
                try
                {
                    _serialPort.Open();
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.Message, "Erreur cdc open ");
                }
            }
        }
        public void Dispose()
        {
            if (_serialPort != null)
            {
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }
            }
        }

        public void Write(string cmd)
        {
            try
            {
                // The string is encoded with the port's Encoding property, which SerialPort sets
                // to ASCII by default.
                _serialPort.Write(cmd);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message, "samba_ws =%s" + cmd);
            }
        }
        public void Write(byte[] buf)
        {
            try
            {
                _serialPort.Write(buf, 0, buf.Length);
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message, "samba_wb =%s" + buf.ToString());
            }
        }
        void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Reads exactly the byte count pending when the event fires, into a buffer of that
            // size.
            int nb = _serialPort.BytesToRead;
            if (nb > 0)
            {
                byte[] buffer = new byte[nb];
                _serialPort.Read(buffer, 0, nb);

            }
        }
    }
}
