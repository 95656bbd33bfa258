using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using VelviNex.Client.Contracts;

namespace VelviNex.Client.Print
{
    using School = VelviNex.Entities.School;
    using SubjectData = VelviNex.Entities.SubjectData;

    /// <summary>
    /// Prints cards and labels on the default printer: one subject to a cell of the card stock,
    /// the cells of a page filled row by row.
    /// </summary>
    public class Printer
    {
        private readonly ISubjectDataProxyContract _subjectDataProxy;
        private readonly IMessageBoxService _messageBoxService;

        public Printer(ISubjectDataProxyContract subjectDataProxy, IMessageBoxService messageBoxService)
        {
            _subjectDataProxy = subjectDataProxy;
            _messageBoxService = messageBoxService;
        }

        /// <summary>
        /// A card for every subject of the school, in the sort order's order; with no sort order
        /// in the order the proxy returns them.
        /// </summary>
        public void PrintAll(School school, CardStock.CardStock cardStock, SortOrder.SortOrder sortOrder)
        {
            if (!HasCardStock(cardStock))
                return;

            IEnumerable<SubjectData> subjects = _subjectDataProxy.GetForSchool(school.SchoolId);
            if (sortOrder != null)
                subjects = sortOrder.Sort(subjects);

            Print(subjects.ToList(), school.SchoolName, cardStock, sortOrder);
        }

        /// <summary>
        /// Saves count new empty subjects to the school and prints their cards, so that each blank
        /// card carries the barcode of its own subject.
        /// </summary>
        public void PrintBlank(School school, CardStock.CardStock cardStock, int count)
        {
            if (!HasCardStock(cardStock))
                return;

            var subjects = new List<SubjectData>();
            for (int i = 0; i < count; i++)
            {
                subjects.Add(_subjectDataProxy.Save(new SubjectData { SchoolId = school.SchoolId }));
            }

            Print(subjects, school.SchoolName, cardStock, null);
        }

        /// <summary>
        /// Draws the subjects from first on into the cells of one page and returns the index of
        /// the first subject left for the next page.
        /// </summary>
        internal static int PrintPage(List<SubjectData> subjects, int first, string schoolName,
            CardStock.CardStock cardStock, SortOrder.SortOrder sortOrder, Graphics graphics)
        {
            int next = first;
            for (int row = 0; row < cardStock.Rows; row++)
            {
                for (int column = 0; column < cardStock.Columns && next < subjects.Count; column++)
                {
                    cardStock.Print(subjects[next++], schoolName, sortOrder, column, row, graphics);
                }
            }

            return next;
        }

        private bool HasCardStock(CardStock.CardStock cardStock)
        {
            if (cardStock == null)
                _messageBoxService.Show("Please select a card stock.");

            return cardStock != null;
        }

        private void Print(List<SubjectData> subjects, string schoolName, CardStock.CardStock cardStock,
            SortOrder.SortOrder sortOrder)
        {
            if (subjects.Count == 0)
            {
                _messageBoxService.Show("There are no cards to print.");
                return;
            }

            int next = 0;
            using (var document = new PrintDocument())
            {
                document.DocumentName = schoolName;
                document.PrintPage += (sender, e) =>
                {
                    next = PrintPage(subjects, next, schoolName, cardStock, sortOrder, e.Graphics);
                    e.HasMorePages = next < subjects.Count;
                };
                document.Print();
            }
        }
    }
}
