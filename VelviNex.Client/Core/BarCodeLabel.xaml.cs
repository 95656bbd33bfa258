/*
 * Fills a printed label's text fields from one subject record when a record is given. The name
 * appears as "Last, First", and the teacher field shows the homeroom or the teacher depending on
 * the sort. The subject id is shown twice: wrapped in asterisks in the barcode field and as plain
 * text.
 */
using System;
using VelviNex.Entities;

namespace VelviNex.Client.Core
{
    /// <summary>
    /// Interaction logic for BarCodeLabel.xaml
    /// </summary>
    public partial class BarCodeLabel
    {
        public BarCodeLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarCodeLabel"/> class.
        /// </summary>
        /// <param name="subjectData">The subject data.</param>
        /// <param name="schoolName">Name of the school.</param>
        public BarCodeLabel(Entities.SubjectData subjectData, string schoolName, string sort)
        {
            InitializeComponent();

            // A null subject leaves every field as the markup set it.
            if (subjectData != null)
            {
                // Both parts are required, so LastName "Lee" with an empty FirstName leaves
                // StudentName unchanged.
                if (!string.IsNullOrEmpty(subjectData.LastName) && !string.IsNullOrEmpty(subjectData.FirstName))
                {
                    StudentName.Text = subjectData.LastName + ", " + subjectData.FirstName;
                }

                Grade.Text = string.IsNullOrEmpty(subjectData.Grade) ? string.Empty : subjectData.Grade;

                // Both sides are lowercased, so the match ignores case; sort must be non-null
                // here.
                if (sort.ToLower() == "Homeroom - Last Name".ToLower())
                {
                    Teacher.Text = subjectData.Homeroom;
                }
                else
                {
                    Teacher.Text = string.IsNullOrEmpty(subjectData.Teacher) ? string.Empty : subjectData.Teacher;
                }

                SchoolDatabase.Text = schoolName;
                // For example, id 1234 becomes "*1234*" here and "1234" in the field below.
                Barcode.Text = string.Format("*{0}*", subjectData.SubjectInfoId);
                VelviNexId.Text = subjectData.SubjectInfoId.ToString();
            }
        }
    }
}
