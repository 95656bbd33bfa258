/*
 * Tests DelimitedTextReader together with TextReaderConverter on temp files: a header row names
 * the columns, a quoted field may hold the delimiter, blank lines are skipped, files without a
 * header get numbered columns, and a row with more fields than columns gives no table.
 */
using System.IO;
using VelviNex.Core.FileReader;
using Xunit;

namespace VelviNex.Tests
{
    public class FileReaderTests
    {
        private static string WriteFile(string text)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void SchoolDatabaseFileWithHeaderBecomesTableNamedByHeader()
        {
            var reader = new DelimitedTextReader { FirstRowIsHeader = true };
            var converter = new TextReaderConverter();

            // The quoted "O\tNeil" keeps its tab as data, the empty line adds no row, and the
            // short "Bob\tSmith" line still becomes the second row.
            reader.Read(WriteFile("FirstName\tLastName\tGrade\nAnn\t\"O\tNeil\"\t5\n\nBob\tSmith\n"), '\t');
            var table = converter.ConvertToDataTable(reader);

            Assert.Equal(new[] { "FirstName", "LastName", "Grade" }, converter.ColumnNames);
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("O\tNeil", table.Rows[0]["LastName"]);
            Assert.Equal("Bob", table.Rows[1]["FirstName"]);
        }

        [Fact]
        public void FileWithoutHeaderGetsNumberedColumnsAndTooManyFieldsGivesNoTable()
        {
            var reader = new DelimitedTextReader { FirstRowIsHeader = false };
            var converter = new TextReaderConverter();

            reader.Read(WriteFile("a,b\nc,d\n"), ',');
            // Without a header both lines are data, so row 1 is "c,d", and the first column is
            // named Column1.
            Assert.Equal("c", converter.ConvertToDataTable(reader).Rows[1]["Column1"]);

            reader.FirstRowIsHeader = true;
            // The same reader is reused, and this Read must replace the earlier content.
            reader.Read(WriteFile("a,b\nc,d,e\n"), ',');
            Assert.Null(converter.ConvertToDataTable(reader));
            // ColumnNames still holds the header even though the extra field on the second line
            // made the table null.
            Assert.Equal(new[] { "a", "b" }, converter.ColumnNames);
        }
    }
}
