/*
 * Declares two internal interfaces: one receiving uint values, the other receiving a Zep230 object
 * or a Boolean.
 */
using System;
using ep_tbt;

namespace ep_monitor.defaut
{
    interface IDefaut
    {
        void UpdateAffdef(uint def_fpga, uint def_pont);
        void DefautCom(uint def_com);
    }

    interface IModifParam
    {
        void LitParam(Zep230 z);
        void SetParam(Zep230 z);
        void SetMode(Boolean e);
    }
}
