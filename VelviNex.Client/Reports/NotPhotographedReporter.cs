/*
 * Finds the subjects of a job's school that have no order on that job, and exports them as CSV.
 * The constructor does all the lookups: it loads the school, every subject for that school and
 * every order for the job. It then removes from a copy of the subject list each subject whose
 * SubjectInfoId equals some order's RecId, and reports the counts in a message box. Save either
 * asks for a file name or takes one, and writes the remaining subjects through the injected table
 * writer.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Core.FileWriter;
using VelviNex.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace VelviNex.Client.Reports
{
    using Job = VelviNex.Entities.Job;
    using School = VelviNex.Entities.School;
    using SubjectData = VelviNex.Entities.SubjectData;

    public class NotPhotographedReporter
    {
        Job _currentJob;
        School _currentSchool;
        List<SubjectData> _allSubjects;
        List<Order> _jobOrders;
        /// <summary>
        /// Subjects still unmatched by any order; filled once in the constructor and read by Save.
        /// </summary>
        List<SubjectData> _notPhotographed;

        ISchoolProxyContract _schoolProxy;
        ISubjectDataProxyContract _subjectDataProxy;
        IOrderProxyContract _orderProxy;

        IMessageBoxService _messageBoxService;

        IDataTableWriter _dataTableWriter;

        public NotPhotographedReporter(Job job
            , ISchoolProxyContract schoolProxy
            , ISubjectDataProxyContract subjectDataProxy
            , IOrderProxyContract orderProxy
            , IMessageBoxService messageBoxService
            , IDataTableWriter dataTableWriter)
        {
            
            _currentJob = job;

            _schoolProxy = schoolProxy;
            _currentSchool = _schoolProxy.Get(_currentJob.SchoolId);

            _subjectDataProxy = subjectDataProxy;
            _allSubjects = new List<SubjectData>(_subjectDataProxy.GetForSchool(_currentSchool.SchoolId));

            _orderProxy = orderProxy;
            _jobOrders = new List<Order>(_orderProxy.GetByJob(_currentJob.JobId));

            // Works on a copy so that _allSubjects keeps the full count for the message.
            _notPhotographed = new List<SubjectData>(_allSubjects);
            foreach (Order order in _jobOrders)
            {
                IEnumerable<SubjectData> subject = _notPhotographed.Where(sd => sd.SubjectInfoId == order.RecId);

                if (subject.Count() > 0)
                {
                    // ToList takes a snapshot of the lazy query before anything is removed, since
                    // removing from the list while Where is enumerating it would throw. Several
                    // orders for one subject cause no problem: after the first removal, later
                    // queries find nothing.
                    foreach (SubjectData sd in subject.ToList<SubjectData>())
                    {
                        if (_notPhotographed.Contains(sd))
                            _notPhotographed.Remove(sd);
                    }
                }
            }

            _messageBoxService = messageBoxService;
            // Example: 120 subjects, of which 95 have at least one order, gives "Out of 120
            // subjects, 25 not photographed."
            _messageBoxService.Show($"Out of {_allSubjects.Count()} subjects, {_notPhotographed.Count} not photographed.");

            _dataTableWriter = dataTableWriter;
        }

        internal void Save()
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Comma Separated Values (*.csv)|*.csv";

            // Cancelling the dialog writes nothing.
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
                return;

            Save(saveFileDialog.FileName);
        }

        /// <summary>
        /// Writes the subjects not photographed to the file as CSV.
        /// </summary>
        internal void Save(string fileName)
        {
            // Builds one row per unmatched subject, with the six columns in this order, and hands
            // the table to the writer, which produces the file.
            var exportTable = new DataTable();
            exportTable.Columns.Add("LastName");
            exportTable.Columns.Add("FirstName");
            exportTable.Columns.Add("Grade");
            exportTable.Columns.Add("StudentId");
            exportTable.Columns.Add("Teacher");
            exportTable.Columns.Add("Homeroom");

            foreach (SubjectData sd in _notPhotographed)
            {
                DataRow dr = exportTable.NewRow();

                dr["LastName"] = sd.LastName;
                dr["FirstName"] = sd.FirstName;
                dr["Grade"] = sd.Grade;
                dr["StudentId"] = sd.StudentId;
                dr["Teacher"] = sd.Teacher;
                dr["Homeroom"] = sd.Homeroom;

                exportTable.Rows.Add(dr);
            }

            _dataTableWriter.Write(fileName, exportTable);
        }
    }
}
