using System;
using System.IO;
using Xunit;

// Les tests tournent l'un après l'autre : celui de la console pointe un moment Console.Out sur une
// TextBox où les autres écriraient, et sous Mono libgdiplus ne sert pas GDI+ à plusieurs fils à la
// fois (une image copiée au presse-papiers y est relue pendant qu'un autre test dessine).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
