using System;

namespace ep_tbt
{
    /// <summary>
    /// commande download ram EP
    /// </summary>
    public class DownloadRam : CommandeEP, IDisposable
    {
        /// <summary>
        /// buffer pour contenir ram
        /// </summary>
        byte[] buffer;
        /// <summary>
        /// taille download
        /// </summary>
        int taille;
        /// <summary>
        /// address de download
        /// </summary>
        int adr;

        /// <summary>
        /// rang des données dans le buffer
        /// </summary>
        int rang_buffer;

        /// <summary>
        /// longeur de la trame ep
        /// </summary>
        int l_trame;
        /// <summary>
        /// rang trame
        /// </summary>
        int r_trame;

        /// <summary>
        /// precede le debut du download
        /// </summary>
        bool debut;


        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="a">addresse a download</param>
        /// <param name="t">taille a telecharger</param>
        public DownloadRam(int a, int t)
            : base("download", Type_c.REQUETE, Type_Data.BYTE_DATA)
        {
            taille = t;
            adr = a;
            buffer = new byte[taille];
            rang_buffer = 0;
            l_trame = 0;
            r_trame = 0;
            debut = false;
        }

        /// <summary>
        /// forcer a null le tableau
        /// </summary>
        public void Dispose()
        {
            // Once this runs, tab_byte throws because buffer is null.
            buffer = null;
        }
        /// <summary>
        /// requette envoyé à l'EP
        /// download add taille
        /// format ASCII
        /// </summary>
        /// <returns>la trame EP</returns>
        public override string Send()
        {
            // ASCII request: the command, then address and size as 8 hex digits each, ended by CR.
            return Cmd + " " + adr.ToString("X8") + " " + taille.ToString("X8") + "\r";
        }

        /// <summary>
        /// Traitement spécial des trames avec DATABYTE
        /// </summary>
        /// <returns>true si la commande attend des trames</returns>
        public override bool ReceiveTrame()
        {
            // Between frames, reception is complete only when exactly taille bytes are stored.
            // Otherwise more data frames are awaited.
            if (l_trame == 0)
            {
                if (rang_buffer == taille)
                {
                    etat = Etat.Ok;
                    return false;
                }
                else
                {
                    etat = Etat.WAIT_DATA;
                    return true;
                }
            }
            else
            {
                return base.ReceiveTrame();
            }
        }

        /// <summary>
        /// Taitement spécial des donnees binaires
        /// </summary>
        /// <param name="data">tableau d'octets</param>
        public override void SetData(byte[] data)
        {
            // Frame layout: bytes before '.' are skipped, the next byte is a length, and the
            // following bytes are payload.
            foreach (byte b in data)
            {
                if (!debut)
                {
                    if (b == '.')
                    {
                        debut = true;
                    }
                }
                else
                {
                    if (l_trame == 0)
                    {
                        l_trame = Convert.ToInt32(b);
                        // The length byte itself is counted in r_trame, so a frame delivers at
                        // most l_trame-1 payload bytes.
                        r_trame++;
                    }
                    else
                    {
                        buffer[rang_buffer++] = b;
                        r_trame++;
                        // Ends the frame on its declared length or when the buffer is full. The
                        // rest of the chunk may hold the next frame, so it is read on unless the
                        // buffer is full.
                        if ((r_trame == l_trame) || (rang_buffer == taille))
                        {
                            l_trame = 0;
                            r_trame = 0;
                            debut = false;
                            if (rang_buffer == taille)
                            {
                                return;
                            }
                        }
                    }
                }
            }


        }

        /// <summary>
        /// retourne les données recues
        /// </summary>
        public byte[] tab_byte
        {
            // Returns a copy so callers cannot alter the receive buffer.
            get
            {
                byte[] b = new byte[buffer.Length];
                for (int i = 0; i < buffer.Length; i++)
                {
                    b[i] = buffer[i];
                }
                return b;
            }
        }
    }
}
