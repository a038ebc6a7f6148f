using System.Drawing;

namespace ep_tbt
{
    /// <summary>
    /// Trace de l'oscillo : voie acquise, calcul ou XY.
    /// </summary>
    public interface IOscillo
    {
        bool AxeYVisible(string u);
        string Nom { get; set; }
        int ArgCouleur { get; set; }
        Color couleur { get; }
        int Rang { get; set; }
        string Unite { get; set; }
        IConf conf { get; set; }
        bool Enable { get; }
        bool IsUniteXTime { get; }
    }

    /// <summary>
    /// Type de trace : A voie acquise, C calcul, XY courbe X/Y.
    /// </summary>
    public enum TypeVoieOsc { A, C, XY }
}
