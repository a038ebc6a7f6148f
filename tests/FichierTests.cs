/*
 * Checks the CSV writer's separator and quoting under two cultures, and how the log file in the
 * user folder appends lines and starts over when reopened.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using ep_tbt;
using Xunit;

namespace EpMonitor.Tests
{
    public class FichierTests
    {
        [Fact]
        public void CsvFileWriter_separe_selon_la_culture_et_met_entre_guillemets()
        {
            // The thread culture is saved and restored in finally because the writer takes its
            // separator from it.
            CultureInfo c = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                CsvRow r = new CsvRow { "a", "b,c", "d\"e" };
                using (CsvFileWriter w = new CsvFileWriter(new MemoryStream()))
                    w.WriteRow(r);
                // Under the invariant culture the separator is a comma. Fields holding a comma or
                // a quote are quoted, and an inner quote is doubled.
                Assert.Equal("a,\"b,c\",\"d\"\"e\"", r.LineText);

                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                r = new CsvRow { "1,5", "x;y" };
                using (CsvFileWriter w = new CsvFileWriter(new MemoryStream()))
                    w.WriteRow(r);
                // Under fr-FR the separator is a semicolon, so "1,5" needs no quotes while "x;y"
                // does.
                Assert.Equal("1,5;\"x;y\"", r.LineText);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = c;
            }
        }

        [Fact]
        public void FileOutput_ajoute_ses_lignes_au_fichier_du_dossier_utilisateur()
        {
            string nom = "log-" + System.Guid.NewGuid().ToString("N");
            string f = new ApplicationPathUser("EpMonitor").PathData + nom + ".txt";
            FileOutput o = new FileOutput(nom);
            o.WriteLine("premiere");
            // A line that already ends in CR LF gets no second newline.
            o.WriteLine("deuxieme\r\n");
            Assert.Equal("premiere" + System.Environment.NewLine + "deuxieme\r\n", File.ReadAllText(f));
            // A new FileOutput with the same name starts the file over, so only the new line
            // remains.
            o = new FileOutput(nom);
            o.WriteLine("nouvelle");
            Assert.Equal("nouvelle" + System.Environment.NewLine, File.ReadAllText(f));
            File.Delete(f);
        }
    }
}
