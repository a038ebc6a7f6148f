using System;
using System.Management;

namespace ep_tbt
{
    /// <summary>
    /// Wraps a WMI event watcher that reports USB controller devices being added, removed or
    /// changed.
    /// </summary>
    public class UsbDetect : IDisposable
    {
        public delegate void EventArrivedDelegate(object sender, EventArrivedEventArgs e);
        /// <summary>
        /// Lorsqu'un évennement est detecté l'evenement EventArrived est envoyé
        /// </summary>
        public event EventArrivedDelegate EventArrived;
        /// <summary>
        /// Permet de démarrer la surveillance des périphériques sous USB
        /// </summary>
        public void Start()
        {
            // Win32_USBControllerDevice lives in the root\CIMV2 namespace; the query would find no
            // class elsewhere.
            ManagementScope scope = new ManagementScope("root\\CIMV2");

            scope.Options.EnablePrivileges = true;
            WqlEventQuery q;
            {
                q = new WqlEventQuery();
                q.EventClassName = "__InstanceOperationEvent";
                // WMI polls for this intrinsic event class, so a plug or unplug can be reported up
                // to one second late.
                q.WithinInterval = new TimeSpan(0, 0, 0, 1);
                q.Condition = "TargetInstance ISA 'Win32_USBControllerDevice'";
                m_watcher = new ManagementEventWatcher(scope, q);
                m_watcher.EventArrived += new EventArrivedEventHandler(UsbEventArrived);
                m_watcher.Start();
            }
        }
        /// <summary>
        /// Interception d'un évennement concernant les périphériques USB
        /// </summary>
        /// <param name="sender">Émetteur de l'évennement</param>
        /// <param name="e">Spécifique à un évennement</param>
        public void UsbEventArrived(object sender, EventArrivedEventArgs e)
        {
            // The watcher raises this on a WMI worker thread, so a form handler must marshal back
            // to the UI thread.
            if (EventArrived != null)
            {
                EventArrived(sender, e);
            }
        }
        public void Dispose()
        {
            // The watcher exists only once Start has been called.
            if (m_watcher != null)
                m_watcher.Dispose();
        }
        ManagementEventWatcher m_watcher;
    }
}
