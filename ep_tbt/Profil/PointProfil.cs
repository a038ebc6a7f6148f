using System;
using System.Xml.Serialization;

namespace ep_tbt.Profil
{
    /// <summary>
    /// Point (X, Y) d'un profil.
    /// </summary>
    public class PointProfil
    {
        public PointProfil()
        {
            X = 0;
            Y = 0;
        }
        [XmlElement("X")]
        public double X;
        [XmlElement("Y")]
        public double Y;
        /// <summary>
        /// Coordinate i (0 = X, 1 = Y) as an EpValeur of that unit and type, in increments by
        /// calcul, or taken as it is when calcul is null.
        /// </summary>
        public EpValeur LitValeur(int i, string unite, RegistreEp.type_param type, ICalculValeur calcul)
        {
            double d = (i == 0) ? X : Y;
            uint v = (calcul != null) ? calcul.ConvToInt(d) : Convert.ToUInt32(d);
            return new EpValeur("", unite, type, v);
        }
    }
}
