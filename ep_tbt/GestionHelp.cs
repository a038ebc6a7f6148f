using Microsoft.Win32;
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Management;

namespace ep_tbt
{
    public class GestionHelp
    {
        string _path;
        public GestionHelp()
        {
            string p = Application.StartupPath;
            if (p.Contains("\\bin"))
            {
                // When running from a bin folder, the path is cut at the last \bin, keeping the
                // backslash before it.
                p = p.Substring(0, p.LastIndexOf("\\bin") + 1);
            }
            else
                p += "\\";
            _path = p + "doc\\";
        }
        public bool Exist(string n_h)
        {
            if (File.Exists(_path + n_h + ".pdf"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Ouvre le document PDF si possible
        /// </summary>
        /// <param name="n_h"></param>
        public void OpenHelp(string n_h)
        {
            string f_h = _path + n_h + ".pdf";
            if (File.Exists(f_h))
            {
                // Opens the file with the program that Windows associates with .pdf files; nothing
                // happens if the file is missing.
                Process.Start(f_h);
            }
        }
    }
}
