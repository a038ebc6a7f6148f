using System.Collections;
using ZedGraph;

namespace ep_tbt
{
    /// <summary>
    /// Calcul d'une trace à partir des tableaux de points des voies acquises.
    /// </summary>
    public interface ICalculTab
    {
        void Calcul(ArrayList a_pt, uint fe);
        string Param { set; }
        string ParamCalcul { get; }
        string UniteX { get; }
        bool IsUniteXTime { get; }
        PointPairList TabPoint { get; }
        double Xmax { get; }
        void SetUniteTemps(string s_u);
    }
}
