/*
 * Lays out a label sheet of 10 rows by 3 columns, drawing one subject's label per call. The name
 * and sort data go at the top left of the cell and the school name at the bottom left. The barcode
 * and its readable id go at the bottom right.
 */
using System.Drawing;

namespace VelviNex.Client.Print.CardStock
{
    internal class CardStockA30Up : CardStock
    {
        public CardStockA30Up()
        {
            Name = "Avery Labels (30 Up)";
            Rows = 10;
            Columns = 3;
            // Smaller barcode and data fonts let everything fit the 100-unit label height.
            BarcodeFont = new Font(BarcodeFont.FontFamily, 36f);

            DataFont = new Font(DataFont.FontFamily, 10f);
        }

        public override void Print(Entities.SubjectData subjectData, string schoolName, SortOrder.SortOrder sortOrder,
            int column,
            int row, Graphics graphics)
        {
            var width = 263;
            var height = 100;
            var padding = 10;

            // For row 2 and column 1: y = 31 + 100*2 + 10 = 241 and x = (263 + 12)*1 + 10 = 285,
            // with 12 units between label columns.
            var y = 31 + (height*row) + padding;
            var x = (width + 12)*column + padding;

            // Name
            if (subjectData.FirstName != null || subjectData.LastName != null)
            {
                var name = subjectData.LastName + ", " + subjectData.FirstName;
                graphics.DrawString(name, DataFont, black, x, y);
            }

            // SortOrder
            if (sortOrder != null)
            {
                // A null result becomes an empty string, so the draw call always gets a string.
                var sortData = sortOrder.GetSortDataA30(subjectData) ?? "";
                graphics.DrawString(sortData, DataFont, black, x, y + (int) DataFont.GetHeight() + padding);
            }

            // School Name
            var fontLength = schoolName.Length < 20 ? schoolName.Length : 20;
            // Only the first 20 characters are measured, just to get a line height for placing the
            // school name at the cell bottom; schoolName must not be null.
            var fontHeight = graphics.MeasureString(schoolName.Substring(0, fontLength), DataFont).Height;
            var bottomY = y + height - (int) fontHeight - padding;
            graphics.DrawString(schoolName, DataFont, black, x, bottomY);

            // Barcode
            var barcodeData = string.Format("*{0}*", subjectData.SubjectInfoId);
            var barcodeDataText = string.Format("{0}", subjectData.SubjectInfoId);
            var barSize = graphics.MeasureString(barcodeData, BarcodeFont);
            var textSize = graphics.MeasureString(barcodeDataText, DataFont);

            // The barcode is right-aligned, and its top sits one padding above the id text line,
            // which itself sits one padding above the cell bottom.
            graphics.DrawString(barcodeData, BarcodeFont, black, x + width - (int) barSize.Width - padding,
                y + height - (int) textSize.Height - padding - (int) barSize.Height - padding);
            // The barcode's centre is x + width - padding - barSize.Width/2, and subtracting half
            // the text width centres the id under the barcode.
            graphics.DrawString(barcodeDataText, DataFont, black,
                x + width - (int) ((barSize.Width/2) + (textSize.Width/2)) - padding,
                y + height - (int) textSize.Height - padding);
        }
    }
}
