using System;

namespace ep_tbt.usb
{
    /// <summary>
    /// Les octets d'un bloc de données reçu.
    /// </summary>
    public class DataStreamEventArgs : EventArgs
    {
        public DataStreamEventArgs(byte[] data)
        {
            Data = data;
        }
        public byte[] Data { get; private set; }
    }
}
