/*
 * Event arguments carrying one flag, set at construction, for RunEvent handlers.
 */
using System;

namespace ep_monitor
{
    public class EventRun : EventArgs
    {
        public bool run = false;
        public EventRun(bool r)
        {
            run = r;
        }
    }
}
