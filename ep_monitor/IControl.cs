using System;
using System.Windows.Forms;
using ep_tbt;

namespace ep_monitor
{
    #region delegue
    /// <summary>
    /// Evennement associé à un delegué du modul
    /// </summary>
    public delegate void ModifInt(object sender, int value);

    /// <summary>
    /// Evennement associé à un delegué du modul
    /// </summary>
    public delegate void RunEvent(object sender, EventRun e);

    /// <summary>
    /// Evennement d'ajout d'une commande EP
    /// </summary>
    public delegate void CmpEpEventHandler(object sender, EventArgsEpCmd e);
    #endregion

    /// <summary>
    /// Interface implémenté par tous les usercontrol par delegué
    /// </summary>
    public interface IControl
    {
        /// <summary>
        /// event associé, voir delegué RunEvent
        /// </summary>
        event RunEvent OnRun;
        /// <summary>
        /// event associé, voir EventArgs
        /// </summary>
        event EventHandler OnDefaut;
        /// <summary>
        /// event associé, voir delegué CmpEpEventHandler
        /// </summary>
        event CmpEpEventHandler AddEpCmd;
        /// <summary>
        /// event associé, voir delegué EventHandler
        /// </summary>       
        event EventHandler OnUpdate; 
        /// <summary>
        /// méthode obligatoire InitModule
        /// </summary>
        void InitModule();
        /// <summary>
        /// méthode obligatoire DeInitModule
        /// </summary>
        void DeInitModule();
        /// <summary>
        /// activation des timers
        /// </summary>
        bool EnableTimer { get; set; }
    }
}
