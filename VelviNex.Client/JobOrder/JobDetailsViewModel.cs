/*
 * Holds the job being edited and a map from field name to Field that records whether each field is
 * active and retained for that job. The map is built from the proxy's full field list and then
 * overlaid from one of three sources: the job's saved JobsField rows (InitField, ReadFields), the
 * school's field settings (ReadSchoolFields), or nothing (ResetFields). The name-based accessors
 * read and change the map. SaveJob writes the job, and one JobsField per mapped field, back
 * through the proxies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System;
using VelviNex.Business.HardcodedLookups;
using VelviNex.Client.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    public class JobDetailsViewModel : BindableBase
    {
        public System.Windows.Visibility RetainVisibility = System.Windows.Visibility.Hidden;

        public VelviNex.Entities.Job CurrentJob;
        /// <summary>
        /// Keyed by FieldName, so when two fields share a name the later one from GetAll replaces
        /// the earlier; null until one of the build methods runs.
        /// </summary>
        private Dictionary<string, Field> _currentFields; 
        private readonly IFieldProxyContract _fieldsProxy;
        private readonly IJobProxyContract _jobProxy;
        private readonly IJobsFieldProxyContract _jobsFieldProxy;
        private readonly ISchoolFieldProxyContract _schoolFieldProxy; 

        public JobDetailsViewModel()
        {
            _fieldsProxy = App.Resolve<IFieldProxyContract>();
            _jobProxy = App.Resolve<IJobProxyContract>();
            _jobsFieldProxy = App.Resolve<IJobsFieldProxyContract>();
            _schoolFieldProxy = App.Resolve<ISchoolFieldProxyContract>();
        }

        internal void Initialize(int jobId)
        {
            CurrentJob = _jobProxy.Get(jobId);
        }

        public void InitField(int jobId)
        {
            // Loads rows for CurrentJob.JobId; the jobId argument is not read.
            CurrentJob.JobFields = _jobsFieldProxy.GetForJob(CurrentJob.JobId);

            _currentFields = new Dictionary<string, Field>();
            foreach (var field in _fieldsProxy.GetAll())
            {
                _currentFields[field.FieldName] = field;

                var jobFields = CurrentJob.JobFields.Where(jf => jf.FieldId == field.FieldId);
                // Only the first saved row for a FieldId counts; a field with no row for this job
                // starts inactive and not retained.
                if (jobFields.Count() > 0)
                {
                    var jobField = jobFields.First();
                    _currentFields[field.FieldName].FieldActive =
                        jobField.Active;
                    _currentFields[field.FieldName].Retain = jobField.Retain;
                }
                else
                {
                    _currentFields[field.FieldName].FieldActive = false;
                    _currentFields[field.FieldName].Retain = false;
                }
            }
        }


        internal void SaveJob()
        {
            // Save returns the job's id; a new job receives it here, and the JobsField rows below
            // are tied to it.
            CurrentJob.JobId = _jobProxy.Save(CurrentJob);

            // Reloading the saved rows lets existing ones be updated in place rather than
            // duplicated; e.g. if FirstName has a row and Pose does not, FirstName's row is reused
            // and Pose gets a new JobsField carrying the job's id.
            CurrentJob.JobFields = _jobsFieldProxy.GetForJob(CurrentJob.JobId);
            if (CurrentJob.JobFields == null)
            {
                CurrentJob.JobFields = new List<JobsField>();
            }
            foreach (var key in _currentFields.Keys)
            {
                var jobFields = CurrentJob.JobFields.Where(j => j.FieldId == _currentFields[key].FieldId);
                JobsField jobField = null;
                if (jobFields.Count() == 0)
                {
                    jobField = new JobsField
                                   {
                                       FieldId = _currentFields[key].FieldId,
                                       JobId = CurrentJob.JobId
                                   };
                }
                else
                {
                    jobField = jobFields.First();
                }
                jobField.Active = _currentFields[key].FieldActive;
                jobField.Retain = _currentFields[key].Retain;
                // Every mapped field is saved whether or not it changed, and the returned id is
                // kept on the row.
                jobField.JobFieldId = _jobsFieldProxy.Save(jobField);
            }
        }

        internal void ResetFields()
        {
            // No saved job state is applied, so FieldActive and Retain hold whatever GetAll
            // returned until EnableField changes them.
            _currentFields = new Dictionary<string, Field>();
            foreach (var field in _fieldsProxy.GetAll())
            {
                _currentFields[field.FieldName] = field;
            }
        }

        internal void ReadFields()
        {
            CurrentJob.JobFields = _jobsFieldProxy.GetForJob(CurrentJob.JobId);
            if (CurrentJob.JobFields == null)
            {
                CurrentJob.JobFields = new List<JobsField>();
            }
            _currentFields = new Dictionary<string, Field>();
            foreach (var field in _fieldsProxy.GetAll())
            {
                _currentFields[field.FieldName] = field;
            }
            foreach (var key in _currentFields.Keys)
            {
                var jfs = CurrentJob.JobFields.Where(j => j.FieldId == _currentFields[key].FieldId);
                JobsField jobsField;
                if (jfs.Count() == 0)
                {
                    // This placeholder is only read from, never saved here, so fields with no
                    // saved row read as inactive, with Retain at the JobsField default.
                    jobsField = new JobsField
                                    {
                                        FieldId = _currentFields[key].FieldId,
                                        Active = false,
                                        JobId = CurrentJob.JobId
                                    };
                }
                else
                {
                    jobsField = jfs.First();
                }

                _currentFields[key].FieldActive = jobsField.Active;
                _currentFields[key].Retain = jobsField.Retain;
            }
        }

        internal void ReadSchoolFields()
        {
            _currentFields = new Dictionary<string, Field>();
            foreach (var field in _fieldsProxy.GetAll())
            {
                _currentFields[field.FieldName] = field;
            }
            foreach (var field in _schoolFieldProxy.GetForSchool(CurrentJob.SchoolId))
            {
                // First throws if no repository entry has this FieldId, and the lookups below
                // throw if the repository's name is not a key from GetAll; a null entry ends the
                // loop, so later school fields are not applied.
                var theField = Fields.Instance.Repository.Where(f => f.FieldId == field.FieldId).First();
                if (theField == null)
                    return;
                _currentFields[theField.FieldName].FieldActive = field.Active;
                _currentFields[theField.FieldName].Retain = field.Retain;
            }
        }

        internal void EnableField(string name, bool isChecked)
        {
            // Throws KeyNotFoundException for a name not in the map; RetainField follows the same
            // rule.
            _currentFields[name].FieldActive = isChecked;
        }

        internal bool FieldEnabled(string name)
        {
            // Returns false before any build method has run and for names not in the map, so
            // unknown checkboxes read as unchecked.
            if (_currentFields == null)
                return false;
            return _currentFields.ContainsKey(name) && _currentFields[name].FieldActive;
        }

        internal void RetainField(string name, bool isChecked)
        {
            _currentFields[name].Retain = isChecked;
        }

        internal bool FieldRetained(string name)
        {
            // Cuts the name at its first "Retain", e.g. "FirstNameRetain" becomes "FirstName"; a
            // name without "Retain" makes IndexOf return -1, and Substring then throws.
            name = name.Substring(0, name.IndexOf("Retain"));
            return _currentFields.ContainsKey(name) && _currentFields[name].Retain;
        }
    }
}
