/*
 * Lays out one subject's card in a two-column, five-row grid of 350 by 200 cells, offset 50 across
 * and 25 down. Name, ID, grade and school go down the left side; sort data, teacher and homeroom
 * go down the right side; a barcode with its digits sits in the bottom right. Print is called once
 * per cell with a column and row index. Each call computes its positions only from those indexes
 * and the fonts' heights, so nothing carries between calls. A null sortOrder drops the sort data,
 * teacher, homeroom and grade lines, while name, ID, school and barcode still draw.
 */
using System.Drawing;

namespace VelviNex.Client.Print.CardStock
{
    using Business.Contracts;
    using Client.Print.SortOrder;
    using Entities;

    public class CardStockA10Up : CardStock
    {
        /// <summary>
        /// Only HasName is used here; it decides whether the name line is drawn and whether the
        /// left-hand lines below move down to make room for it.
        /// </summary>
        private ISubjectDataValidationEngine _subjectValidation;

        public CardStockA10Up()
        {
            Name = "Avery Card (10 Up)";
            Rows = 5;
            Columns = 2;
            NameFont = new Font(NameFont.FontFamily, 16f);
            // Resolved from the container at construction, so a registration must exist before
            // this stock is created.
            _subjectValidation = App.Resolve<ISubjectDataValidationEngine>();
        }

        /// <summary>
        /// Cell size in the graphics' current units; every x and y below is an offset into the cell
        /// picked by column and row.
        /// </summary>
        private int width = 350;
        private int height = 200;

        public override void Print(SubjectData subjectData, string schoolName, SortOrder sortOrder, int column, int row,
            Graphics graphics)
        {
            // yPadding is added to x as well as y, so both the top and left edges are inset by it;
            // right_space separates lines and trims cell edges.
            int yPadding = 31;
            int right_space = 5;
            int nameWidthPadding = 25;
            int labelWidthPadding = 50;

            // Start in the upper left
            int startY = nameWidthPadding + (height * row) + right_space + yPadding;
            // Column 1 gives 50 + 350 + 5 + 31 = 436 across.
            int startX = labelWidthPadding + (width * column) + right_space + yPadding;

            // Row 2 starts at 25 + 400 + 5 + 31 = 461. Without a name, the ID line takes that spot
            // and the left block moves up by one name line.
            if (_subjectValidation.HasName(subjectData))
            {
                string name = subjectData.LastName + ", " + subjectData.FirstName;
                graphics.DrawString(name, NameFont, black, startX, startY);
                startY += (int)NameFont.GetHeight() + right_space;
            }

            // Only null hides the ID; an empty StudentId still draws the bare "ID:" label.
            if (subjectData.StudentId != null)
            {
                graphics.DrawString("ID:" + subjectData.StudentId, DataFont, black, startX, startY);
            }
            // The line is reserved even without an ID, so grade and school keep fixed positions.
            startY += (int)DataFont.GetHeight() + right_space;

            // Grade needs all three: a grade value, a sort order and its RenderGrade flag.
            if (subjectData.Grade != null && sortOrder != null && sortOrder.RenderGrade)
            {
                graphics.DrawString("Gr:" + subjectData.Grade, DataFont, black, startX, startY);
            }
            startY += (int)DataFont.GetHeight() + right_space;

            // School is drawn unconditionally, two data lines below the ID slot.
            graphics.DrawString(schoolName, DataFont, black, startX, startY);

            // Right-aligned column, starting below the name line
            startY = nameWidthPadding + (height * row) + yPadding + right_space + (int)NameFont.GetHeight() + right_space;

            // The right column's start ignores whether the name was drawn, so it always sits one
            // name line below the cell's top.
            if (sortOrder != null)
            {
                string sortData = sortOrder.GetSortDataA10(subjectData);
                // Right-aligns by subtracting the measured width from the cell's right edge, 50 +
                // 350 * (column + 1) less padding.
                startX = labelWidthPadding + width * (column + 1) - right_space -
                         (int)graphics.MeasureString(sortData, NameFont).Width - yPadding;
                graphics.DrawString(sortData, NameFont, black, startX, startY);
                startY += (int)NameFont.GetHeight() + right_space;
            }

            // Each right-hand line is measured and aligned on its own, so lines of different
            // length all end at the same edge.
            if (sortOrder != null && sortOrder.RenderTeacher)
            {
                startX = labelWidthPadding + width * (column + 1) - right_space -
                         (int)graphics.MeasureString(subjectData.Teacher, DataFont).Width - yPadding;
                graphics.DrawString(subjectData.Teacher, DataFont, black, startX, startY);
                startY += (int)DataFont.GetHeight() + right_space;
            }

            // Homeroom draws last and does not advance startY, since nothing below reads it.
            if (subjectData.Homeroom != null && sortOrder != null && sortOrder.RenderHomeroom)
            {
                startX = labelWidthPadding + width * (column + 1) - right_space -
                         (int)graphics.MeasureString("Hr:" + subjectData.Homeroom, DataFont).Width - yPadding;
                graphics.DrawString("Hr:" + subjectData.Homeroom, DataFont, black, startX, startY);
            }

            // Render the barcode in the lower right corner
            var SubjectIdDataFormatted = string.Format("*{0}*", subjectData.SubjectInfoId);
            // The measurement includes the asterisks and uses the barcode font, so its width and
            // height match the string actually drawn.
            var subjectIdDataSize = graphics.MeasureString(SubjectIdDataFormatted, BarcodeFont);
            var subjectIdSize = graphics.MeasureString(string.Format("{0}", subjectData.SubjectInfoId), DataFont);

            // Places the barcode above its digits, stacking upward from the cell's bottom edge, 25
            // + 200 * (row + 1).
            var bottomY = nameWidthPadding + height * (row + 1) - right_space - (int)subjectIdSize.Height - right_space - (int)subjectIdDataSize.Height;
            // The barcode's right edge lands at 50 + 350 * (column + 1) - 5, e.g. 745 for column
            // 1. It lacks the yPadding inset the right-hand text uses, and x keeps the float width
            // rather than truncating.
            var bottomX = labelWidthPadding + width * (column + 1) - right_space - subjectIdDataSize.Width;
            graphics.DrawString(SubjectIdDataFormatted, BarcodeFont, black, bottomX, bottomY);

            // For row 0 the digits start at 25 + 200 - 5 = 220, less one digit-line height.
            var bottomYText = nameWidthPadding + height * (row + 1) - right_space - (int)subjectIdSize.Height;
            // Centers the digits under the barcode by lining up the midpoints of both strings.
            var bottomXText = labelWidthPadding + width * (column + 1) - right_space - (int)(subjectIdDataSize.Width / 2) - (int)(subjectIdSize.Width / 2);
            graphics.DrawString(string.Format("{0}", subjectData.SubjectInfoId), DataFont, black, bottomXText, bottomYText);

        }
    }
}
