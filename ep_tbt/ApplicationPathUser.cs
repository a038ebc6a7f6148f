using System;
using System.IO;

namespace ep_tbt
{
    /// <summary>
    /// Gestion du répertoire utilisateur
    /// </summary>
    public class ApplicationPathUser
    {
        string _path_data;
        /// <summary>
        /// Initialise le chemin d'accès
        /// </summary>
        /// <param name="app">Nom de l'application ajouter au chemin</param>
        public ApplicationPathUser(string app)
        {
            // Les données sont placées dans le profil utilisateur, dans un sous-répertoire
            // portant le nom de la société sous le répertoire Application Data
            _path_data = System.Environment.GetFolderPath(
               Environment.SpecialFolder.ApplicationData);
            // Path is <ApplicationData>\telvoro\<app>; each folder is created if missing.
            _path_data += "\\";
            _path_data += "telvoro"; // mon sous-répertoire
            // On s'assure que le répertoire existe, sinon on le crée
            if (!Directory.Exists(_path_data))
                Directory.CreateDirectory(_path_data);

            // An empty application name keeps the data in the telvoro folder itself.
            if (app.Length > 0)
            {
                _path_data += "\\" + app;
                if (!Directory.Exists(_path_data))
                    Directory.CreateDirectory(_path_data);
            }
        }
        public void RazFile()
        {
            // Deletes only the files directly in the folder; subfolders are left in place.
            if (_path_data.Length > 0)
            {
                if (Directory.Exists(_path_data))
                {
                    Console.WriteLine("Raz file in " + _path_data + " ...");
                    string[] l_f = Directory.GetFiles(_path_data);
                    foreach (string s in l_f)
                    {
                        File.Delete(s);
                    }
                }
            }
        }

        public string PathData
        {
            // Adds a trailing backslash so callers can append a file name directly.
            get { return _path_data + "\\"; }
        }

    }
}
