using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VelviNex.Client.Core;
using VelviNex.Client.Contracts;
using VelviNex.Entities;

namespace VelviNex.Client.Job {
  public class LoadJobViewModel : BindableBase {
    private readonly IJobProxyContract _jobProxy;
    public Entities.Job CurrentJob;
    private ProgressWindow _progressWindow;
    private System.Exception _deleteError;

    public LoadJobViewModel() {
      _jobProxy = App.Resolve<IJobProxyContract>();
    }

    /// <summary>
    /// Get a list of jobs to display.
    /// </summary>
    /// <returns>IEnumerable list of Jobs.</returns>
    public IEnumerable<Entities.Job> GetJobs()
    {
      return _jobProxy.GetForAccount();
    }

    /// <summary>
    /// Runs the delete on a background thread while a modal progress window blocks the caller until
    /// the worker completes.
    /// </summary>
    internal void DeleteJob(Entities.Job job) {
            _progressWindow = new ProgressWindow();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += DeleteJob_DoWork;
            worker.RunWorkerCompleted += DeleteJob_RunWorkerCompleted;
            worker.RunWorkerAsync(job);
            // ShowDialog blocks here; the completed handler closes the window, which lets this
            // method return. A failed delete is thrown on to the caller, so the job stays listed.
            _progressWindow.ShowDialog();
            if (_deleteError != null) throw _deleteError;
    }

    private void DeleteJob_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      // RunWorkerCompleted is raised on the UI thread, so closing the window here is allowed.
      _deleteError = e.Error;
      _progressWindow.Close();
    }
    private void DeleteJob_DoWork(object sender, DoWorkEventArgs e) {
      _jobProxy.Delete(e.Argument as Entities.Job);
    }
  }
}
