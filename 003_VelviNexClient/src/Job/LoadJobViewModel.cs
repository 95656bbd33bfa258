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
            // method return.
            _progressWindow.ShowDialog();
    }

    private void DeleteJob_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      // RunWorkerCompleted is raised on the UI thread, so closing the window here is allowed.
      _progressWindow.Close();
    }
    private void DeleteJob_DoWork(object sender, DoWorkEventArgs e) {
      _jobProxy.Delete(e.Argument as Entities.Job);
    }
  }
}
