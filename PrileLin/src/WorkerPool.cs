/*
 * Holds one shared, cancellable background worker for each kind of job, plus settable slots for
 * each worker's work, completion and progress handlers. SetupWorkers must run before any code
 * reads the workers, because every field starts as null. CancelWorkers then asks each running
 * worker to stop.
 */
using System.ComponentModel;

namespace PrileLin
{
    public static class WorkerPool
    {
        /// <summary>
        /// These static fields are shared by the whole program and stay null until SetupWorkers
        /// assigns them.
        /// </summary>
        public static BackgroundWorker RenderWorker = null;
        public static BackgroundWorker SectionWorker = null;
        public static BackgroundWorker FilterWorker = null;
        public static BackgroundWorker ExportWorker = null;
        public static BackgroundWorker BackupWorker = null;
        public static BackgroundWorker ProjectWorker = null;

        #region EventArgs
        /// <summary>
        /// Each worker has three handler slots. Storing a handler here does not by itself subscribe
        /// it to the matching worker's event.
        /// </summary>
        public static DoWorkEventHandler RenderWorkerDoWork { get; set; }
        public static RunWorkerCompletedEventHandler RenderWorkerCompleted { get; set; }
        public static ProgressChangedEventHandler RenderWorkerProgressChanged { get; set; }
        public static DoWorkEventHandler SectionWorkerDoWork { get; set; }
        public static RunWorkerCompletedEventHandler SectionWorkerCompleted { get; set; }
        public static ProgressChangedEventHandler SectionWorkerProgressChanged { get; set; }
        public static DoWorkEventHandler FilterWorkerDoWork { get; set; }
        public static RunWorkerCompletedEventHandler FilterWorkerCompleted { get; set; }
        public static ProgressChangedEventHandler FilterWorkerProgressChanged { get; set; }
        public static DoWorkEventHandler ExportWorkerDoWork { get; set; }
        public static RunWorkerCompletedEventHandler ExportWorkerCompleted { get; set; }
        public static ProgressChangedEventHandler ExportWorkerProgressChanged { get; set; }
        public static DoWorkEventHandler BackupWorkerDoWork { get; set; }
        public static RunWorkerCompletedEventHandler BackupWorkerCompleted { get; set; }
        public static ProgressChangedEventHandler BackupWorkerProgressChanged { get; set; }
        public static DoWorkEventHandler ProjectWorkerDoWork { get; set; }
        public static RunWorkerCompletedEventHandler ProjectWorkerCompleted { get; set; }
        public static ProgressChangedEventHandler ProjectWorkerProgressChanged { get; set; }
        #endregion EventArgs

        #region Setup/Cancel
        /// <summary>
        /// Each call creates fresh instances. A second call replaces the workers, and any handlers
        /// subscribed to the old workers stay with them.
        /// </summary>
        public static void SetupWorkers()
        {
            RenderWorker = new BackgroundWorker();
            // Without this flag, CancelAsync throws InvalidOperationException, and CancelWorkers
            // depends on it being set.
            RenderWorker.WorkerSupportsCancellation = true;

            SectionWorker = new BackgroundWorker();
            SectionWorker.WorkerSupportsCancellation = true;

            FilterWorker = new BackgroundWorker();
            FilterWorker.WorkerSupportsCancellation = true;

            ExportWorker = new BackgroundWorker();
            ExportWorker.WorkerSupportsCancellation = true;

            BackupWorker = new BackgroundWorker();
            BackupWorker.WorkerSupportsCancellation = true;

            ProjectWorker = new BackgroundWorker();
            ProjectWorker.WorkerSupportsCancellation = true;
        }

        public static void CancelWorkers()
        {
            // CancelAsync only sets CancellationPending, so the work stops only when its DoWork
            // handler checks that flag. Idle workers are skipped. A null field here throws if
            // SetupWorkers has not run.
            if (RenderWorker.IsBusy) RenderWorker.CancelAsync();
            if (SectionWorker.IsBusy) SectionWorker.CancelAsync();
            if (FilterWorker.IsBusy) FilterWorker.CancelAsync();
            if (ExportWorker.IsBusy) ExportWorker.CancelAsync();
            if (BackupWorker.IsBusy) BackupWorker.CancelAsync();
            if (ProjectWorker.IsBusy) ProjectWorker.CancelAsync();
        }
        #endregion Setup/Cancel
    }
}
