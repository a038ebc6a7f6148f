/*
 * Loads a whole binary file into memory and serves it back as byte slices, as a count of
 * fixed-size blocks, or as a hex string. Loadbin must succeed first; until then Read and NbBloc
 * return 0 and ToString falls back to the default text.
 */
using System;
using System.IO;

namespace ep_tbt
{
    public class ProgramCible
    {
        //----------------------------------------------
        byte[] buffer;

        public ProgramCible()
        {
            buffer = null;
        }
        //----------------------------------------------
        public bool Loadbin(string n)
        {
            // A failed load leaves no image, so the old one is not taken for the new file.
            buffer = null;
            if (File.Exists(n))
            {
                FileStream fs = new FileStream(n, FileMode.Open, FileAccess.Read);
                try
                {
                    // The whole file is read into one array sized from the stream length, so an
                    // empty file gives a zero-length image and Loadbin still returns true.
                    Int32 length = (Int32)fs.Length;
                    buffer = new byte[length];
                    Int32 count;
                    int sum = 0;
                    // Stream.Read may return fewer bytes than asked, so the loop keeps reading at
                    // offset sum until a call returns 0.
                    while ((count = fs.Read(buffer, sum, length - sum)) > 0)
                    {
                        sum += count;
                    }
                }
                finally
                {
                    fs.Close();
                }
            }
            if (buffer != null)
            {
                return true;
            }
            return false;
        }
        //------------------------------------------
        public int Read(ref byte[] a_b, int s,int l)
        {
            int i = 0;

            // Copies l bytes starting at s and returns l, or returns 0 when no image is loaded or
            // the range runs past the end. For example, on a 10-byte image s=4, l=4 copies bytes
            // 4..7, while s=8, l=4 copies nothing. a_b is replaced only when it is null or too
            // short, so a larger caller array is reused and its bytes past l are left as they
            // were.
            if ((buffer != null)&&((s+l)<=buffer.Length))
            {
                if ((a_b == null) || (a_b.Length < l))
                {
                    a_b = new byte[l];
                }
                for (i = 0; i < l; i++)
                {
                    a_b[i] = buffer[i+s];
                }

                
            }
            return i;
        }

        public int NbBloc(int t)
        {
            int nb = 0;
            if (buffer != null)
            {
                // Rounds up: a 10-byte image with t=4 gives 2 full blocks plus a remainder of 2,
                // so 3. A t of 0 throws DivideByZeroException once an image is loaded.
                nb= buffer.Length / t;
                if (buffer.Length % t != 0)
                {
                    nb++;
                }
            }
            return nb;
        }

    //-----------------------------------
    public override string ToString()
    {
        if (buffer != null)
        {
            string s = string.Empty;
            foreach (byte b in buffer)
            {

                // Two uppercase hex digits per byte, so the result is twice as long as the image;
                // bytes 0x0A 0xFF give "0AFF".
                s += b.ToString("X2");
            }
            return s;
        }
        else
        {
            return base.ToString();
        }
    }
    //=========================================
    }
}
