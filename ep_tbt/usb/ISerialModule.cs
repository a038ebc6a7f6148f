/*
 * Declares an interface with a single event whose handlers receive DataStreamEventArgs.
 */
using System;

namespace ep_tbt.usb
{
    interface ISerialModule
    {
        event EventHandler<DataStreamEventArgs> OnReceiving;
    }
}
