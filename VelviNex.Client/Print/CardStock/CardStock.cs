/*
 * Base layout for a printable card or label sheet. Rows and Columns give the grid of cells on each
 * page, and ToString returns Name for display. Subclasses override Print to draw one subject into
 * the cell at (column, row); this base version draws nothing.
 */
using System.Drawing;
using VelviNex.Business.Contracts;
using VelviNex.Client.Print.SortOrder;
using VelviNex.Entities;

namespace VelviNex.Client.Print.CardStock
{
    public class CardStock
    {
        public string Name;
        public virtual void Print(Entities.SubjectData subjectData, string schoolName, SortOrder.SortOrder sortOrder, int column, int row,
            Graphics graphics)
        {
        }

        public override string ToString()
        {
            return Name;
        }

        public int Rows = 1;
        public int Columns = 1;

        protected Font NameFont = new Font("Arial", 18f);
        protected Font DataFont = new Font("Arial", 12f);
        /// <summary>
        /// Barcodes are drawn as text in this font, and subclasses resize it through its
        /// FontFamily.
        /// </summary>
        protected Font BarcodeFont = new Font("BC C39 2 to 1 HD Wide ", 48f);
        protected SolidBrush black = new SolidBrush(Color.Black);
    }
}
