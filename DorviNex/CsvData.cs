/*
 * Turns a ListView's column titles and rows into separator-delimited text and back, and moves that
 * text through the clipboard or a file. DataListView builds the text from a header line and one
 * line per item. SetDataListView parses text in the same layout, checks the header against the
 * view's columns and refills the items. The copy, paste, save and load methods only carry that
 * text between the view and its storage, so both directions use the separator chosen once in the
 * constructor from the current culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DorviNex.Properties;

namespace DorviNex
    {
    public class CsvData
        {
        /// <summary>
        /// Set once in the constructor and used by both DataListView and SetDataListView, so text
        /// only splits back into the same columns when written and read under the same
        /// decimal-separator setting.
        /// </summary>
        private char separator;
        public CsvData()
            {
            //on lit en fonction de la langue le separateur a utiliser
            separator = ',';
            // Where the culture writes decimals with a comma, a comma separator would split a cell
            // such as 3,5 into two fields, so a semicolon is used instead; cultures with a period
            // as decimal separator keep the comma.
            if (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
                separator = ';';
            }
        /// <summary>
        /// Cells are written as they are, with no quoting, and every line, the last one included,
        /// ends with Environment.NewLine. For columns A and B and one item x with subitem y, using
        /// a comma, this returns "A,B\r\nx,y\r\n" on Windows.
        /// </summary>
        public string DataListView(ListView lv)
        {
            string data="";
            bool first = false;
            
            foreach (ColumnHeader ch in lv.Columns)
                {
                    // Every title after the first gets a separator, even after an empty first title.
                    if (ch.Index == 0)
                        data += ch.Text;
                    else
                        data += separator + ch.Text;
                }
            data += Environment.NewLine;
            foreach (ListViewItem lvi in lv.Items)
            { 
                // Reset for each item so that its first subitem, the item's own text, is written
                // without a leading separator.
                first = true;
                foreach (ListViewItem.ListViewSubItem lvsi in lvi.SubItems)
                {
                    if(first==true)
                    {
                        data+= lvsi.Text;
                        first = false;
                    }
                    else
                        data += separator + lvsi.Text;
                }
                data += Environment.NewLine;
            }
           return data;
        }


        /// <summary>
        /// Parses text in DataListView's layout into lv. The first line must hold exactly as many
        /// fields as lv has columns, otherwise the method returns and the items stay as they were.
        /// After a match, the existing items are cleared and each later line becomes an item whose
        /// first field is its text and whose other fields are its subitems.
        /// </summary>
        public void SetDataListView( ListView lv, string data)
            {
            string[] ChampRec;
            string[] ChampCol;
            ListViewItem last;
            bool firstRec=true;
            // Splitting on NewLine keeps an empty string after the final line break; that empty
            // last entry is then dropped by the first-field check.
            ChampRec = data.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            if (ChampRec.Length > 0)
                {
                firstRec = true;
                foreach (string s in ChampRec)
                    {
                    ChampCol = s.Split(new char[] { separator }, StringSplitOptions.None);              
                    if (firstRec == true)
                        {                     
                        if (ChampCol.Length != lv.Columns.Count)
                            {
                            return;//le header ne correspond pas
                            }
                        for (int i = 0; i < ChampCol.Length; i++)
                            {
                            if (ChampCol[i] != lv.Columns[i].Text) break;
                            }
                        firstRec = false;
                        // Items are cleared only after the header has passed the count check, so
                        // mismatched text leaves the current rows in place.
                        lv.Items.Clear();

                        }
                    else if (ChampCol[0] != "\0" && !string.IsNullOrEmpty(ChampCol[0]))
                            {
                            // Only lines whose first field is neither empty nor a single NUL
                            // character get here, so the trailing empty entry adds no item. The
                            // field count is not compared with the columns, so a row can carry
                            // more or fewer subitems than there are columns.
                            last = new ListViewItem(ChampCol[0]);
                            for (int i = 1; i < ChampCol.Length; i++)
                                {
                                last.SubItems.Add(ChampCol[i]);
                                }
                            lv.Items.Add(last);                        
                            }

                    }
                }

            }
        /// <summary>
        /// Puts the DataListView text on the clipboard as UTF-8 bytes in a stream under the CSV
        /// format; passing true keeps the data on the clipboard after the application exits.
        /// </summary>
        public void CopyListViewCsv(ListView lv)
            {
                string data = DataListView(lv);
                byte[] datautf = System.Text.Encoding.UTF8.GetBytes(data);
                MemoryStream ms = new MemoryStream(datautf);
                DataObject Dataobject = new DataObject();
                Dataobject.SetData(DataFormats.CommaSeparatedValue, ms);
                Clipboard.SetDataObject(Dataobject,true);

            }

        /// <summary>
        /// Reads the clipboard's CSV stream back as text and passes it to SetDataListView; when no
        /// CSV data is present nothing changes. StreamReader reads UTF-8 unless a byte order mark
        /// says otherwise, which matches what CopyListViewCsv writes.
        /// </summary>
        public void PasteCsvListView(ListView lv)
            {
            IDataObject iData;
            iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(DataFormats.CommaSeparatedValue))
                {
                    StreamReader sr = new StreamReader((Stream)iData.GetData(DataFormats.CommaSeparatedValue));

                    string data = sr.ReadToEnd();
                    sr.Close();
                    //maintenant decoder le data:
                    SetDataListView(lv,data);
                }
            }

        public void SaveListViewCsv(string name, ListView lv)
            {
            // The existing file is deleted and then recreated; StreamWriter writes UTF-8 without a
            // byte order mark by default.
            if (File.Exists(name))
                {
                File.Delete(name);
                }
            string data;
            StreamWriter sw = new StreamWriter(name);
            data = DataListView(lv);
            sw.Write(data);
            sw.Close();
            }
        /// <summary>
        /// A missing file leaves the view unchanged, just as a header that does not match does
        /// inside SetDataListView.
        /// </summary>
        public void LoadListViewCsv(string name, ListView lv)
            {
            string data;
           
            if (File.Exists(name))
                {
                    StreamReader sr = new StreamReader(name);
                    data = sr.ReadToEnd();
                    sr.Close();
                    SetDataListView(lv, data);
                }
            }

        }
    }
