using System;
using System.IO;

namespace EpMonitor.Tests
{
    // Dossiers des données de test : data/ est copié à côté de l'assembly des tests.
    static class Donnees
    {
        public static string Dossier
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data") + Path.DirectorySeparatorChar; }
        }

        public static string NouveauDossier()
        {
            string d = Path.Combine(Path.GetTempPath(), "epmonitor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d + Path.DirectorySeparatorChar;
        }
    }
}
