using System.Collections.Generic;
using Microsoft.VisualBasic.FileIO;

namespace VelviNex.Core.FileReader
{
    /// <summary>
    /// Reads delimited text, where fields may be enclosed in quotes. Each Read replaces what an
    /// earlier Read gave, so one reader serves several files in turn.
    /// </summary>
    public class DelimitedTextReader : ITextFileReader
    {
        public bool FirstRowIsHeader { get; set; }
        public string[] Header { get; private set; } = new string[0];
        public List<string[]> Rows { get; private set; } = new List<string[]>();

        /// <summary>
        /// Blank lines are skipped.
        /// </summary>
        public void Read(string path, char delimiter)
        {
            Header = new string[0];
            Rows = new List<string[]>();
            using (var parser = new TextFieldParser(path))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(delimiter.ToString());
                parser.HasFieldsEnclosedInQuotes = true;
                while (!parser.EndOfData)
                {
                    var fields = parser.ReadFields();
                    if (FirstRowIsHeader && Rows.Count == 0 && Header.Length == 0)
                        Header = fields;
                    else
                        Rows.Add(fields);
                }
            }
        }
    }
}
