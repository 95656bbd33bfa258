/*
 * Writes a DataTable to a file as comma-separated text: one line of quoted column names, then one
 * line per row with each value quoted in column order. The single writer is disposed once the rows
 * finish, which flushes the output.
 */
using System.Data;
using System.IO;

namespace VelviNex.Core.FileWriter
{
    public interface IDataTableWriter
    {
        void Write(string fileName, DataTable dataTable);
    }

    public class DataTableWriter:IDataTableWriter
    {
        public void Write(string fileName, DataTable dataTable)
        {
            //Write the headers.
            int iColCount = dataTable.Columns.Count;
            // A StreamWriter built from just a path replaces any existing file rather than
            // appending to it.
            using (StreamWriter objStreamWriter = new StreamWriter(fileName))
            {
                for (int i = 0; i < iColCount; i++)
                {
                    objStreamWriter.Write("\"" + dataTable.Columns[i].ColumnName.Replace("\"", "\"\"") + "\"");
                    // Separators go only between fields: with three columns, commas follow indexes
                    // 0 and 1, leaving no trailing comma.
                    if (i < iColCount - 1)
                    {
                        objStreamWriter.Write(',');
                    }
                }

                // A table with no rows still produces this header line.
                objStreamWriter.WriteLine();

                //Write rows.
                foreach (var row in dataTable.Rows)
                {
                    DataRow objDataRow = row as DataRow;
                    for (int i = 0; i < iColCount; i++)
                    {
                        // Values are quoted and embedded quotes doubled, so commas and line breaks
                        // stay inside the field. A DBNull value formats as empty, giving "".
                        objStreamWriter.Write(string.Format("\"{0}\"", objDataRow[dataTable.Columns[i].ColumnName].ToString().Replace("\"", "\"\"")));
                        if (i < iColCount - 1)
                        {
                            objStreamWriter.Write(',');
                        }
                    }

                    objStreamWriter.WriteLine();
                }
            }
        }
    }
}
