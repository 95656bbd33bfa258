/*
 * Covers card printing: how Printer.PrintPage lays cards on a card stock's grid, whether each real
 * stock draws inside its cell, how the sort orders sort and label cards, and Printer's guard
 * messages. RecordingStock replaces drawing with a record of the subject id and cell.
 * AssertDrawnInside renders one card to a bitmap and measures its non-white pixels.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Moq;
using VelviNex.Client;
using VelviNex.Client.Contracts;
using VelviNex.Client.Print;
using VelviNex.Client.Print.CardStock;
using VelviNex.Client.Print.SortOrder;
using VelviNex.Entities;
using Xunit;

namespace VelviNex.Tests.Client
{
    public class PrintTests
    {
        [Fact]
        public void CardsFillAPageRowByRowAndTheRestGoOnTheNextPage()
        {
            // 3 rows by 2 columns gives 6 cards per page.
            var stock = new RecordingStock { Rows = 3, Columns = 2 };
            var subjects = Enumerable.Range(1, 7).Select(i => new SubjectData { SubjectInfoId = i }).ToList();

            // PrintPage returns the index of the next card to print: from 0 it lays out six cards
            // and returns 6; from 6 only card 7 is left, and it returns 7, the count.
            Assert.Equal(6, Printer.PrintPage(subjects, 0, "Oak", stock, null, null));
            Assert.Equal(7, Printer.PrintPage(subjects, 6, "Oak", stock, null, null));

            // The column changes fastest, so cards fill row by row, and the second page starts
            // again at cell 0,0.
            Assert.Equal(new[] { "1 0,0", "2 1,0", "3 0,1", "4 1,1", "5 0,2", "6 1,2", "7 0,0" }, stock.Cells);
        }

        [Fact]
        public void EachCardIsDrawnInsideItsCell()
        {
            var subject = new SubjectData { SubjectInfoId = 31045, LastName = "Lee", FirstName = "Ann", Grade = "5", StudentId = "S-1" };

            // Cell (1, 1): A30 cells are 275 by 100 below a top margin of 31, Multi8 cells 343 by 275.
            AssertDrawnInside(new CardStockA30Up(), subject, new Rectangle(275, 131, 275, 100));
            // Multi8 cell (1, 1) starts at 1 × 343 and 1 × 275 with no top margin; for A30 above,
            // y 131 is the margin 31 plus 1 × 100.
            AssertDrawnInside(new CardStockMulti8Up(), subject, new Rectangle(343, 275, 343, 275));
        }

        [Fact]
        public void SortOrdersSortByTheirFieldThenByNameAndShowTheFieldOnceOnTheCard()
        {
            var subjects = new[]
            {
                new SubjectData { SubjectInfoId = 1, LastName = "Lee", Grade = "5", Homeroom = "B2" },
                new SubjectData { SubjectInfoId = 2, LastName = "Ames", Grade = "5", Homeroom = "A3" },
                new SubjectData { SubjectInfoId = 3, LastName = "Kim", Grade = "4" }
            };
            var grade = new SortOrderGrade();
            var homeroom = new SortOrderHomeroom();
            var lastName = new SortOrderLastName();

            // Grade 4 comes before 5, and the tie on grade 5 is broken by last name, Ames before
            // Lee, giving 3, 2, 1.
            Assert.Equal(new[] { 3, 2, 1 }, grade.Sort(subjects).Select(s => s.SubjectInfoId));
            // Subject 3 has no Homeroom and sorts first, ahead of A3 and then B2.
            Assert.Equal(new[] { 3, 2, 1 }, homeroom.Sort(subjects).Select(s => s.SubjectInfoId));
            Assert.Equal(new[] { 2, 3, 1 }, lastName.Sort(subjects).Select(s => s.SubjectInfoId));
            // Grade labels are prefixed "Gr:" and homeroom labels "Hr:"; a missing homeroom gives
            // no label, and the last name sort never gives one.
            Assert.Equal("Gr:5", grade.GetSortDataA10(subjects[0]));
            Assert.Equal("Hr:A3", homeroom.GetSortDataA30(subjects[1]));
            Assert.Null(homeroom.GetSortDataMulti8(subjects[2]));
            Assert.Null(lastName.GetSortDataA10(subjects[0]));
            // Each sort order turns off rendering of its own field, so the label is the only place
            // it appears on the card.
            Assert.Equal(new[] { false, true, true }, new[] { grade.RenderGrade, grade.RenderTeacher, grade.RenderHomeroom });
            Assert.Equal(new[] { true, true, false }, new[] { homeroom.RenderGrade, homeroom.RenderTeacher, homeroom.RenderHomeroom });
            Assert.False(new SortOrderTeacher().RenderTeacher);
        }

        [Fact]
        public void NothingIsSavedOrPrintedWithoutACardStockOrCards()
        {
            var subjects = new Mock<ISubjectDataProxyContract>();
            var messages = new Mock<IMessageBoxService>();
            var printer = new Printer(subjects.Object, messages.Object);
            var school = new School { SchoolId = 8, SchoolName = "Oak" };

            // No card stock here or in PrintAll, which gives two messages; a count of 0 on the
            // last call gives the "no cards" message.
            printer.PrintBlank(school, null, 3);
            printer.PrintAll(school, null, new SortOrderGrade());
            printer.PrintBlank(school, new CardStockMulti8Up(), 0);

            messages.Verify(m => m.Show("Please select a card stock."), Times.Exactly(2));
            messages.Verify(m => m.Show("There are no cards to print."), Times.Once);
            // No proxy calls at all, so PrintAll stops before fetching any subjects.
            subjects.VerifyNoOtherCalls();
        }

        private static void AssertDrawnInside(CardStock stock, SubjectData subject, Rectangle cell)
        {
            // The bitmap reaches one full cell past the expected one on the right and bottom, so
            // any ink spilling out of the cell lands on the page and is caught.
            using (var page = new Bitmap(cell.Right + cell.Width, cell.Bottom + cell.Height))
            using (var graphics = Graphics.FromImage(page))
            {
                graphics.Clear(Color.White);
                stock.Print(subject, "Oak School", new SortOrderGrade(), 1, 1, graphics);

                var ink = new List<Point>();
                // Colours are compared with ToArgb because Color equality also compares whether a
                // colour is named, and pixels read back are not.
                for (int x = 0; x < page.Width; x++)
                    for (int y = 0; y < page.Height; y++)
                        if (page.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                            ink.Add(new Point(x, y));
                // Right and bottom get +1 because FromLTRB treats them as exclusive; if the stock
                // draws nothing, Min on the empty list throws and the test fails.
                var drawn = Rectangle.FromLTRB(ink.Min(p => p.X), ink.Min(p => p.Y), ink.Max(p => p.X) + 1, ink.Max(p => p.Y) + 1);
                Assert.True(cell.Contains(drawn), stock + " draws " + drawn + " outside " + cell);
            }
        }

        private class RecordingStock : CardStock
        {
            public readonly List<string> Cells = new List<string>();

            public override void Print(SubjectData subjectData, string schoolName, SortOrder sortOrder, int column, int row,
                Graphics graphics)
            {
                Cells.Add(subjectData.SubjectInfoId + " " + column + "," + row);
            }
        }
    }
}
