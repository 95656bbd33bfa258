using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VelviNex.Core.FileReader
{
    public class TextReaderConverter : ITextReaderConverter
    {
        public List<string> ColumnNames { get; private set; } = new List<string>();

        /// <summary>
        /// Columns are named by the header, or Column1, Column2... when the file has none. Returns
        /// null when a row has more fields than there are columns; the column names are still set.
        /// </summary>
        public DataTable ConvertToDataTable(ITextFileReader reader)
        {
            var columnCount = reader.Header.Length > 0 ? reader.Header.Length : reader.Rows.Select(r => r.Length).DefaultIfEmpty(0).Max();
            ColumnNames = Enumerable.Range(0, columnCount)
                .Select(i => i < reader.Header.Length ? reader.Header[i] : "Column" + (i + 1)).ToList();

            var table = new DataTable();
            foreach (var name in ColumnNames)
                table.Columns.Add(name, typeof(string));
            foreach (var row in reader.Rows)
            {
                if (row.Length > columnCount)
                    return null;
                table.Rows.Add(row.Cast<object>().ToArray());
            }
            return table;
        }

        /// <summary>
        /// Every non-blank field is one scanned id, read in file order.
        /// </summary>
        public List<int> ConvertToBarcodeScans(ITextFileReader reader)
        {
            return reader.Rows.SelectMany(r => r)
                .Where(f => !string.IsNullOrWhiteSpace(f))
                .Select(f => int.Parse(f.Trim())).ToList();
        }
    }
}
