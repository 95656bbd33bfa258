/*
 * Turns one parsed import row, an array of strings, into an ImportOrder by reading each of its
 * fourteen fields from a fixed column position. The ColumnIndex constants hold those positions, so
 * a change in the import layout is made there alone.
 */
using VelviNex.Entities.ReadOnly;
using VelviNex.Factory.Contracts;

namespace VelviNex.Facotry.Services
{
    public class ImportOrderFacotryService : IImportOrderFactoryService
    {
        /// <summary>
        /// Positions are zero-based and run from 0 to 13 without gaps. If two fields shared a
        /// number, both would read the same column.
        /// </summary>
        private static class ColumnIndex
        {
            public const int FileName = 0;
            public const int ShootKey = 1;
            public const int StudentId = 2;
            public const int FirstName = 3;
            public const int LastName = 4;
            public const int Background = 5;
            public const int Teacher = 6;
            public const int Grade = 7;
            public const int Room = 8;
            public const int Team = 9;
            public const int Personalize = 10;
            public const int Retouch = 11;
            public const int Package = 12;
            public const int Email = 13;
        }

        /// <summary>
        /// Precondition: record has at least 14 entries, or the indexer throws
        /// IndexOutOfRangeException. Entries past index 13 are ignored. Values are copied as they
        /// are, with no trimming or null check, so an empty cell becomes an empty string on the
        /// order.
        /// </summary>
        public ImportOrder CreateFromRecord(string[] record)
        {
            return new ImportOrder
            {
                FileName = record[ColumnIndex.FileName],
                ShootKey = record[ColumnIndex.ShootKey],
                StudentId = record[ColumnIndex.StudentId],
                FirstName = record[ColumnIndex.FirstName],
                LastName = record[ColumnIndex.LastName],
                Background = record[ColumnIndex.Background],
                Teacher = record[ColumnIndex.Teacher],
                Grade = record[ColumnIndex.Grade],
                Room = record[ColumnIndex.Room],
                Team = record[ColumnIndex.Team],
                Personalize = record[ColumnIndex.Personalize],
                Retouch = record[ColumnIndex.Retouch],
                Package = record[ColumnIndex.Package],
                Email = record[ColumnIndex.Email]
            };
        }
    }
}
