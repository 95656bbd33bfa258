using System.Collections.Generic;
using System.Data;

namespace VelviNex.Core.FileReader
{
    /// <summary>
    /// Turns what a text file reader read into the shapes the imports use.
    /// </summary>
    public interface ITextReaderConverter
    {
        /// <summary>
        /// The column names of the last table converted.
        /// </summary>
        List<string> ColumnNames { get; }
        DataTable ConvertToDataTable(ITextFileReader reader);
        List<int> ConvertToBarcodeScans(ITextFileReader reader);
    }
}
