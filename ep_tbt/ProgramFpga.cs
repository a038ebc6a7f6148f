using System;
using System.Linq;
using System.Net.Sockets;


namespace ep_tbt
{
	/// <summary>
	/// Commande permettant de programmer un FPGA sur une carte ethernet
	/// </summary>
	public class ProgramFpga : CommandeEP, IDisposable
	{
        /// <summary>
        /// Taille des données à ecrire dans la fpga
        /// </summary>
		int _taille;
        int _rang;
        /// <summary>
        /// Initialisation de la commande setfpga
        /// </summary>
        /// <param name="_t"></param>
        /// <param name="m"></param>
		public ProgramFpga(int _t,string m):base(m,Type_c.MISSIVE,Type_Data.NO_DATA)
		{
            _taille = _t;
            _rang = 0;
		}
		public void Dispose()
		{
		}
        /// <summary>
        /// compte le nombre de points dans la chaine donnée en paramètre
        /// </summary>
        /// <param name="s"></param>
        public override void Progess(string s)
        {
            // Each '.' in the output counts as one unit of progress.
            int c = s.Count(f => f == '.');
            if (c > 0)
            {
                    _rang += c;
            }
        }
        /// <summary>
        /// nombre de points comptés divisés par la taile du fichier à charger
        /// donne le pourcentage
        /// </summary>
        public override int Pourcent
        {
            get
            {
                // Each dot stands for 1 KiB of the _taille bytes, given back in percent; a size of 0
                // divides by zero and throws.
                return (int)((100L * 1024 * _rang) / _taille);
            }
        }
    }
}
