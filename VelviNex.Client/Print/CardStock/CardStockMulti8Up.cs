/*
 * Lays out a sheet of 2 columns by 4 rows, with each cell 343 by 275 units. The name and sort data
 * are drawn down from the top left of the cell. The other items are stacked up from the bottom:
 * grade, ID, school, barcode text, then barcode. Each item is placed by subtracting its measured
 * height from startY. The school name and barcode are centred on the cell's horizontal midpoint.
 */
using System.Drawing;

namespace VelviNex.Client.Print.CardStock
{
    public class CardStockMulti8Up : CardStock
    {
        public CardStockMulti8Up()
        {
            Name = "Multi (8 Up)";
            Columns = 2;
            Rows = 4;
        }

        public override void Print(Entities.SubjectData subjectData, string schoolName, SortOrder.SortOrder sortOrder,
            int column, int row, Graphics graphics)
        {
            var width = 343;
            var height = 275;
            var padding = 5;

            // Start in the upper left of the cell
            var startX = width*column + padding;
            // For column 1 and row 2, startX = 343 + 5 = 348 and startY = 550 + 5 = 555.
            var startY = height*row + padding;


            // First and last name
            if (subjectData.FirstName != null || subjectData.LastName != null)
            {
                var name = subjectData.LastName + ", " + subjectData.FirstName;
                graphics.DrawString(name, NameFont, black, startX + padding, startY + padding);
            }

            if (sortOrder != null)
            {
                // The sort data goes one NameFont line below the name.
                graphics.DrawString(sortOrder.GetSortDataMulti8(subjectData),
                    NameFont, black, startX + padding, startY + padding + (int) NameFont.GetHeight());
            }

            // The cell's horizontal centre, used to centre the school name and barcode.
            var gradeColumnX = startX + (width/2);

            var gradeString = "Gr:" + subjectData.Grade;
            var gradeSize = graphics.MeasureString(gradeString, DataFont);
            // Removing the first padding returns to the cell top, and then the bottom anchor is
            // cell bottom - padding - three grade-line heights. For row 0 that is 270 - 3h.
            startY = startY - padding + height - padding - 3*(int) gradeSize.Height;

            //Draw Grade
            if (subjectData.Grade != null && sortOrder != null && sortOrder.RenderGrade)
            {
                graphics.DrawString(gradeString, DataFont, black, startX + padding, startY);
            }

            //Draw ID
            var idString = "ID:" + subjectData.StudentId;
            var idSize = graphics.MeasureString(idString, DataFont);
            // startY moves up only when there is an ID, so without one the school line sits
            // directly above the grade position.
            if (subjectData.StudentId != null)
            {
                startY = startY - padding - (int) idSize.Height;
                graphics.DrawString(idString, DataFont, black, startX + padding, startY);
            }

            //  School
            var schoolSize = graphics.MeasureString(schoolName, DataFont);
            // Each stacked item leaves a 5-unit gap above the one below it.
            startY = startY - (int) schoolSize.Height - 5;
            graphics.DrawString(schoolName, DataFont, black, gradeColumnX - (int) schoolSize.Width/2, startY);

            //  Barcode text
            var barcodeText = string.Format("{0}", subjectData.SubjectInfoId);
            var barcodeTextSize = graphics.MeasureString(barcodeText, DataFont);
            startY = startY - (int) barcodeTextSize.Height - 5;
            graphics.DrawString(barcodeText, DataFont, black, gradeColumnX - (int) barcodeTextSize.Width/2, startY);

            // Barcode
            var barCodeData = string.Format("*{0}*", subjectData.SubjectInfoId);
            var barCodeDataSize = graphics.MeasureString(barCodeData, BarcodeFont);
            startY = startY - (int) barCodeDataSize.Height - 5;
            // The barcode goes above its readable text, centred on the same midpoint.
            graphics.DrawString(barCodeData, BarcodeFont, black, gradeColumnX - (int) barCodeDataSize.Width/2, startY);
        }
    }
}
