/*
 * Holds the job and school being created, validates the job, and saves the school before the job
 * so that the job can carry the school's id. The caller must set CurrentJob and CurrentSchool, run
 * ValidJob, and read JobValidationError when it fails.
 */
using System.Windows;
using VelviNex.Client.Core;
using VelviNex.Client.Contracts;
using VelviNex.Entities;

namespace VelviNex.Client.Job {
  public class NewJobViewModel : BindableBase {
    private IJobProxyContract _jobProxy;
    private IJobTypeProxyContract _jobTypeProxy;
    private ISchoolProxyContract _schoolProxy;
    private IProgramProxyContract _programProxy;
    public Entities.Job CurrentJob;
    public Entities.School CurrentSchool;
    public string JobValidationError;

    public NewJobViewModel() {
      _jobProxy = App.Resolve<IJobProxyContract>();
      _jobTypeProxy = App.Resolve<IJobTypeProxyContract>();
      _schoolProxy = App.Resolve<ISchoolProxyContract>();
      _programProxy = App.Resolve<IProgramProxyContract>();
    }

    internal void SaveJob()
    {
      // Example: a new school with SchoolId 0 is saved, and the id returned, say 42, is stored and
      // then copied to the job before the job is saved.
      if (CurrentSchool.SchoolId <= 0)
      {
        CurrentSchool.SchoolId = _schoolProxy.Save(CurrentSchool);
      }
      CurrentJob.SchoolId = CurrentSchool.SchoolId;
      // The id returned by the job service is written back, so the caller can read the new job's
      // id.
      CurrentJob.JobId = _jobProxy.Save(CurrentJob);
    }

    internal bool ValidJob()
    {
      // Rules are checked in order and the first failure sets the message and stops.
      if (string.IsNullOrWhiteSpace(CurrentJob.JobName))
      {
        JobValidationError = "Please enter a job name";
        return false;
      }
      if (!_jobProxy.IsNameUnique(CurrentJob))
      {
        JobValidationError = "The name \"" + CurrentJob.JobName + "\" is already taken, please choose another.";
        return false;
      }
      if (_jobTypeProxy.GetById(CurrentJob.JobTypeId) == null)
      {
        JobValidationError = "Please select a JobType.";
        return false;
      }
      if (_programProxy.Get(CurrentJob.ProgramId) == null)
      {
        JobValidationError = "Please select a Program.";
        return false;
      }
      // Cleared on success so that no message from an earlier attempt remains.
      JobValidationError = null;
      return true;
    }
  }
}
