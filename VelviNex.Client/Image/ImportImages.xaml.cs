using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Entities;

namespace VelviNex.Client.Image
{
    /// <summary>
    /// This window is what you see when you want to import images and it is used to Add Folder (path) to import and to remove it and then import it
    /// </summary>
    public partial class ImportImages
    {
        private readonly IFolderProxyContract _folderProxy;
        private readonly IOrderProxyContract _orderProxy;
        private readonly IJobProxyContract _jobProxy;
        private readonly IMessageBoxService _messageBoxService;
        private BackgroundWorker _worker;
        private ProgressWindow _progressWindow;
        /// <summary>
        /// This variable holds the last selected path
        /// </summary>
        private string _lastSelectedPath = "";
        private List<Folder> _currentFolders;
        private readonly int _jobId;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportImages"/> class.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        public ImportImages(int jobId)
        {
            InitializeComponent();

            _jobId = jobId;
            _folderProxy = App.Resolve<IFolderProxyContract>();
            _orderProxy = App.Resolve<IOrderProxyContract>();
            _jobProxy = App.Resolve<IJobProxyContract>();
            _messageBoxService = App.Resolve<IMessageBoxService>();
        }

        #endregion

        #region WindowEvents

        /// <summary>
        /// Handles the Loaded event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _currentFolders = _folderProxy.GetForJob(_jobId);
            foreach (var folder in _currentFolders)
            {
                Imported.Items.Add(folder);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Finisheds the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void FinishedClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        #endregion

        #region ButtonEvents
        /// <summary>
        /// This method imports the images.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void ImportOnClick(object sender, RoutedEventArgs e)
        {
            // Folders are saved first, then the listed paths still waiting are scanned for images;
            // AddFolders takes those already imported off the list.
            AddFolders();
            AddImages(ToImport.Items);
            ToImport.Items.Clear();

            Close();
        }

        #endregion

        #region PrivateMethods
        /// <summary>
        /// This method is to add image folders
        /// </summary>
        internal void AddFolders()
        {
            foreach (var folderPath in ToImport.Items.Cast<object>().ToList())
            {
                var folder = new Folder
                {
                    JobId = _jobId,
                    IsImported = false,
                    FolderPath = folderPath as string
                };

                //check for duplicate imports and ignore them.
                var alreadyImported = false;
                foreach (var existingFolder in Imported.Items)
                {
                    var existing = existingFolder as Folder;
                    // Only folders already shown in Imported are compared, by exact path string,
                    // so a differently cased or trailing-slash path counts as new.
                    if (existing != null && existing.FolderPath == folder.FolderPath)
                    {
                        alreadyImported = true;
                    }
                }

                if (!alreadyImported)
                {
                    // The folder record is saved before any images are pushed, with IsImported
                    // still false.
                    _folderProxy.Save(folder);
                    Imported.Items.Add(folder);
                }
                else
                {
                    _messageBoxService.Show(string.Format("ignoring {0}; it's already been imported.", folderPath));
                    ToImport.Items.Remove(folderPath);
                }

            }


        }
        /// <summary>
        /// This methods works around  the paths and adds images to the queue which will deal with processing them.
        /// </summary>
        /// <param name="items">The items.</param>
        internal void AddImages(ItemCollection items)
        {
            _worker = new BackgroundWorker { WorkerReportsProgress = true };
            _worker.DoWork += AddImagesDoWork;
            _worker.RunWorkerCompleted += AddImagesRunWorkerCompleted;
            _worker.ProgressChanged += AddImagesProgressChanged;

            _progressWindow = new ProgressWindow();

            _progressWindow.progressBar.IsIndeterminate = false;
            _worker.RunWorkerAsync(items.Cast<object>().ToList());
            // ShowDialog blocks here until the worker completes and closes the progress window, so
            // the caller sees the import as finished when this returns.
            _progressWindow.ShowDialog();
        }

        private void AddImagesProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            _progressWindow.progressBar.Value = e.ProgressPercentage;
        }

        private void AddImagesRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _progressWindow.Close();
            if (e.Error != null)
            {
                _messageBoxService.Error(e.Error);
            }
        }

        private void AddImagesDoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is a copy of the ToImport items taken on the UI thread, since the
            // list box's own collection may only be read there.
            if (!(e.Argument is List<object> items)) return;
            var paths = new List<string>();
            foreach (var item in items)
            {
                if (System.IO.Directory.Exists(item.ToString()))
                {
                    paths.AddRange(System.IO.Directory.GetFiles(item.ToString(), "*.jpg"));
                    paths.AddRange(System.IO.Directory.GetFiles(item.ToString(), "*.tif"));
                    paths.AddRange(System.IO.Directory.GetFiles(item.ToString(), "*.png"));
                    // The combined list is re-sorted after each folder, so the final order is by
                    // full path across all folders and extensions, not grouped by folder.
                    paths.Sort();
                }
            }

            // Sequence numbers continue from the job's current maximum so new orders follow
            // existing ones.
            var counter = _orderProxy.GetMaxSequence(_jobId);
            var job = _jobProxy.Get(_jobId);

            _worker.ReportProgress(5);

            //are full size images being imported?
            var isFullImage = ImageHelper.IsFullImage(paths.FirstOrDefault());

            var progress = 5d;
            // Number of 500-image batches, rounded up: 1,201 paths give 3 batches of 500, 500 and
            // 201.
            var total = System.Math.Ceiling(((double)paths.Count) / 500);
            // The first 5 percent is reported before the batches; the other 95 is split evenly, so
            // 3 batches add about 31.67 each.
            var perc = (100 - 5) / total;

            //loop through the image system in groups of 500
            for (var i = 0; i < total; i++)
            {
                // The last batch takes only what remains, so GetRange never reads past the end of
                // the list.
                var imagesChunk = paths.GetRange(i * 500, System.Math.Min(paths.Count - (i * 500), 500));

                //Now that we have the paths; Push them into the system
                _jobProxy.AddImages(job, counter, imagesChunk, isFullImage);
                // The counter always moves by a full 500, even after a short last batch, since it
                // is this call's starting value for the next batch.
                counter += 500;

                progress += perc;

                // Truncation can leave the final report just under 100.
                _worker.ReportProgress((int)progress);
            }
        }

        /// <summary>
        /// This method removes a folder
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void RemoveOnClick(object sender, RoutedEventArgs e)
        {
            ToImport.Items.Remove(ToImport.SelectedItem);
        }

        /// <summary>
        /// Adds the fodlerpath
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void AddFolderOnClick(object sender, RoutedEventArgs e)
        {
            using var addFolder = new FolderBrowserDialog { SelectedPath = _lastSelectedPath };
            if (addFolder.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            // The chosen path is remembered, so the next dialog opens where the last one left it.
            _lastSelectedPath = addFolder.SelectedPath;

            if (!ToImport.Items.Contains(addFolder.SelectedPath))
            {
                var result = ImageFileValidator.ValidateFolder(addFolder.SelectedPath);
                if (result.IsValid)
                {
                    ToImport.Items.Add(addFolder.SelectedPath);
                }
                else
                {
                    _messageBoxService.Warning(result.Message);                   
                }
            }
            else
            {
                _messageBoxService.Show("Ignoring " + addFolder.SelectedPath + "; it's already waiting to be imported.");
            }
        }
        #endregion
    }
}
