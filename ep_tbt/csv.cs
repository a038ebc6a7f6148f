/*
 * Writes CSV lines whose separator is chosen from the current culture: ',' when the decimal
 * separator contains '.', ';' otherwise. WriteRow joins a CsvRow, quotes fields where needed,
 * stores the line in the row's LineText and writes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace ep_tbt
{
    public class CsvRow : List<string>
    {
        public string LineText { get; set; }
    }
    public class CsvFileWriter : StreamWriter
    {
        private char separator;
        public CsvFileWriter(Stream stream)
            : base(stream)
        {
            string dec_sep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // Under a culture whose decimal separator is ',', the separator becomes ';', so a
            // number such as 1,5 stays one field.
            if (dec_sep.Contains('.'))
                separator = ',';
            else
                separator = ';';
        }
        public CsvFileWriter(string filename)
            : base(filename)
        {
            string dec_sep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            if (dec_sep.Contains('.'))
                separator = ',';
            else
                separator = ';';
        }
        public void WriteRow(CsvRow row)
        {
            // With separator ';', the value 2;3 is written as "2;3" and a"b as "a""b", while 1,5
            // stays bare.
            StringBuilder builder = new StringBuilder();
            bool firstColumn = true;
            foreach (string value in row)
            {
                // Add separator if this isn't the first value
                if (!firstColumn)
                    builder.Append(separator);
                // Implement special handling for values that contain comma or quote
                // Enclose in quotes and double up any double quotes
                if (value.IndexOfAny(new char[] { '"', separator }) != -1)
                    builder.AppendFormat("\"{0}\"", value.Replace("\"", "\"\""));
                else
                    builder.Append(value);
                firstColumn = false;
            }
            // LineText holds exactly the text written for this row, without the line terminator.
            row.LineText = builder.ToString();
            WriteLine(row.LineText);
        }
    }
}
