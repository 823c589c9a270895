/*
 * Pairs a file with its cancellation source and progress reporters for a queued download.
 */
using System;
using System.Threading;

namespace CyleRia.Core.Models.Views
{
    public class FileQueueModel
    {
        public FileModel File { get; set; }
        public CancellationTokenSource CancelationSource { get; set; }
        public IProgress<Double> ProgressUi { get; set; }
        public Progress<(FileModel, IProgress<Double>)> Progress { get; set; }
    }
}
