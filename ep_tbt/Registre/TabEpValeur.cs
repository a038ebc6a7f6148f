/*
 * Describes a register table of Ligne rows by Colonne columns, with ep giving the EpValeur shared
 * by its cells, and maps a column and row to a row-major index.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace ep_tbt.Registre
{
    [Serializable, XmlType("TabEpValeur")]
    public class TabEpValeur
    {
        #region variables membres
        int _nb_l, _nb_c;
        /// <summary>
        /// Un tableau ne représente le même registre, tous les registres sont différents
        /// </summary>
        EpValeur _epvaleur;
        #endregion
        public TabEpValeur()
        {
            _nb_l = 0;
            _nb_c = 0;
            _epvaleur = null;
        }

        #region accesseurs
        [XmlElement("Ligne")]
        public int Ligne
        {
            get { return _nb_l; }
            set { _nb_l = value; }
        }
        [XmlElement("Colonne")]
        public int Colonne
        {
            get { return _nb_c; }
            set { _nb_c = value; }
        }
        [XmlIgnore]
        public int Taille
        {
            get { return _nb_c * _nb_l; }
        }
        [XmlIgnore]
        public bool IsTab
        {
            get
            {
                // A table needs at least one row and one column; the default 0×0 is not one.
                if (_nb_c > 0 && _nb_l > 0)
                    return true;
                return false;
            }
        }

        [XmlElement("EpValeur")]
        public EpValeur ep
        {
            get { return _epvaleur; }
            set { _epvaleur = value; }
        }
        #endregion
        #region methodes
        /// <summary>
        /// Retourne le rang du registre dans le Tableau
        /// </summary>
        public int LitRang(int c, int l)
        {
            // Row-major index: with 3 columns, column 1 of row 2 is 2×3+1 = 7. Out-of-range
            // positions return 0, the same as the first cell, and negative values are not checked.
            if (c < _nb_c && l < _nb_l)
            {
                return l * _nb_c + c;
            }
            return 0;
        }
        #endregion
    }


}
