using System.Collections.Generic;

namespace VelviNex.Core.FileReader
{
    /// <summary>
    /// Reads a delimited text file into rows of fields.
    /// </summary>
    public interface ITextFileReader
    {
        /// <summary>
        /// When true, the first row of the file gives the column names instead of data.
        /// </summary>
        bool FirstRowIsHeader { get; set; }
        /// <summary>
        /// The first row's fields when FirstRowIsHeader is set, otherwise empty.
        /// </summary>
        string[] Header { get; }
        List<string[]> Rows { get; }
        void Read(string path, char delimiter);
    }
}
