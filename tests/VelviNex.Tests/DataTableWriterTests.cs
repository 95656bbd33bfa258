using System;
using System.Data;
using System.IO;
using VelviNex.Core.FileWriter;
using Xunit;

namespace VelviNex.Tests
{
    public class DataTableWriterTests
    {
        [Fact]
        public void WritesQuotedHeaderAndRowsWithNullsEmpty()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Grade", typeof(int));
            table.Rows.Add("Ann", 5);
            table.Rows.Add("Bob", DBNull.Value);
            var path = Path.GetTempFileName();

            new DataTableWriter().Write(path, table);

            Assert.Equal(new[] { "\"Name\",\"Grade\"", "\"Ann\",\"5\"", "\"Bob\",\"\"" }, File.ReadAllLines(path));
        }
    }
}
