/*
 * Runs a download queue for class media one file at a time and keeps the queue and each class's
 * download state in repositories. Download and DeleteFile change an ObservableCollection, and its
 * CollectionChanged handler does the rest: on Add it saves the file row and starts the download
 * when the item lands at index 0; on Remove it deletes the row, cancels the removed item and
 * starts the new head. StartDownloading awaits the file service under the _isDownloading flag.
 * When a download succeeds it removes its own item, which sends control back into the handler and
 * moves on to the next file. Connectivity events stop or resume the queue according to WiFi and
 * the cellular setting. Reading methods filter downloaded classes and drop database rows whose
 * files are missing from disk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using CyleRia.Core.Contracts.Managers;
using CyleRia.Core.Contracts.Repositories;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Extensions;
using CyleRia.Core.Helpers;
using CyleRia.Core.Helpers.Mappers;
using CyleRia.Core.Models;
using CyleRia.Core.Models.Database;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Managers
{
    public class DownloadManager : IDownloadManager
    {
        private readonly IDownloadFileService _downloadFileService;
        private readonly IDownloadRepository _downloadRepository;
        private readonly IDownloadsFilterRepository _downloadsFilterRepository;
        private readonly IConnectivityService _connectivityService;
        /// <summary>
        /// Pending files; the item at index 0 is the one being downloaded. UpdateQueueListFromDb
        /// replaces this instance, so the CollectionChanged handler is moved to the new collection
        /// there.
        /// </summary>
        private ObservableCollection<FileQueueModel> DownloadQueue = new ObservableCollection<FileQueueModel>();
        /// <summary>
        /// Set before the file service is awaited and cleared after it returns, so only one
        /// DownloadFileAsync call runs at a time.
        /// </summary>
        private bool _isDownloading = false;
        /// <summary>
        /// Database rows read by GetDownloadClassState; they are reloaded only when the caller
        /// passes updateData or the cache is still null.
        /// </summary>
        private List<ClassDbModel> _cachedDbClasses;
        /// <summary>
        /// The first StartDownloadingAfterLaunch call waits longer and reloads the queue from the
        /// database; later calls do neither.
        /// </summary>
        private bool _hasStarted = false;
        /// <summary>
        /// Throttle state for FileProgressUpdate; both fields are reset when an item leaves the
        /// queue.
        /// </summary>
        private long _lastReadBytesReported = 0;
        private IProgress<double> _lastProgressUiReported;

        public DownloadManager(IDownloadFileService downloadFileService, IDownloadRepository downloadRepository,
            IDownloadsFilterRepository downloadsFilterRepository, IConnectivityService connectivityService)
        {
            _downloadFileService = downloadFileService;
            _downloadRepository = downloadRepository;
            _downloadsFilterRepository = downloadsFilterRepository;
            _connectivityService = connectivityService;
            // Subscribed here so every Add or Remove, including the first Download, goes through
            // the handler that persists rows and starts downloads.
            DownloadQueue.CollectionChanged += DownloadQueueCollectionChanged;
            _connectivityService.ConnectivityTypeChanged += ConnectivityTypeChanged;
        }

        public async void Download(ClassModel classModel, IProgress<double> progressUi)
        {
            LogHelper.Debug(classModel.DownloadUrl);
            if (string.IsNullOrEmpty(classModel.DownloadUrl)) return;
            // Passing true lets the check ask the user about cellular; the method returns without
            // queuing when the device is offline or the user refuses.
            if (!await CheckConnectionType(true)) return;
            // The supporting media is queued ahead of the main file, and only when it is not on
            // disk yet. It has no ProgressUi or Progress, so it raises no progress events.
            if (!string.IsNullOrEmpty(classModel.SupportingMediaUrl))
            {
                var fileQueueMediaModel = new FileModel {Uri = new Uri(classModel.SupportingMediaUrl)};
                if (!fileQueueMediaModel.IsFileExist())
                {
                    var mediaQueueModel = new FileQueueModel
                    {
                        File = fileQueueMediaModel,
                    };
                    DownloadQueue.Add(mediaQueueModel);
                }
            }

            var fileQueueModel = new FileQueueModel
            {
                File = new FileModel {Uri = new Uri(classModel.DownloadUrl)},
                ProgressUi = progressUi,
                Progress = new System.Progress<(FileModel file, System.IProgress<double> progress)>(),
            };
            // The state is saved as Queued before Add because Add can start the download at once,
            // and StartDownloading then sets the state to Downloading by URL.
            classModel.DownloadState = DownloadStateEnum.Queued;
            _downloadRepository.SaveClassModel(Mapper.ClassModelToClassDbModel(classModel));
            DownloadQueue.Add(fileQueueModel);
        }

        public async void StartOrResumeDownloading(bool updateFromDb = false)
        {
            LogHelper.Debug(updateFromDb.ToString());
            if (!await CheckConnectionType(false)) return;
            if (updateFromDb)
            {
                UpdateQueueListFromDb();
            }

            // Starts the head only when nothing is running; otherwise the running download's
            // removal from the queue starts the next one.
            if (DownloadQueue.Count > 0 && !_isDownloading)
            {
                await StartDownloading(DownloadQueue[0]);
            }
        }

        public void StopDownloading()
        {
            LogHelper.Debug();
            // Cancels only the head, which is the item in flight. It stays queued, and
            // StartDownloading gives it a new token when it is started again.
            if (DownloadQueue.Count > 0 && !DownloadQueue[0].CancelationSource.IsCancellationRequested)
            {
                DownloadQueue[0].CancelationSource.Cancel();
            }

            // Clearing this makes the next progress event that carries a UI report at once,
            // whatever the byte count.
            _lastProgressUiReported = null;
        }

        public void DeleteFile(ClassModel classModel)
        {
            LogHelper.Debug(classModel.Id.ToString());
            _downloadRepository.RemoveClassModel(classModel.Id);

            List<string> urls = new List<string>();
            if (!string.IsNullOrEmpty(classModel.DownloadUrl))
            {
                urls.Add(classModel.DownloadUrl);
            }

            if (!string.IsNullOrEmpty(classModel.SupportingMediaUrl))
            {
                urls.Add(classModel.SupportingMediaUrl);
            }

            foreach (string url in urls)
            {
                // Both AbsoluteUri and OriginalString are compared because queued URIs may hold
                // the escaped or the raw form, e.g. "a b.mp4" against "a%20b.mp4".
                var urlEncoded = new Uri(url).AbsoluteUri;
                var fileQueueModel = DownloadQueue.FirstOrDefault(f => f.File.Uri.AbsoluteUri == urlEncoded || f.File.Uri.OriginalString == urlEncoded);
                if (fileQueueModel != null)
                {
                    // Removing the item raises the handler, which deletes its file row, cancels it
                    // and starts the next head.
                    DownloadQueue.Remove(fileQueueModel);
                }

                // The local file is deleted whether or not the URL was queued.
                new FileModel {Uri = new Uri(url)}.DeleteFile();
            }
        }

        public void AttachProgressIfDownloading(string url, System.IProgress<double> progressUI)
        {
            if (string.IsNullOrEmpty(url)) return;
            var urlEncoded = new Uri(url).AbsoluteUri;
            var fileQueueModel = DownloadQueue.FirstOrDefault(f =>
                f.File?.Uri?.AbsoluteUri == urlEncoded || f.File?.Uri?.OriginalString == urlEncoded);
            if (fileQueueModel != null)
            {
                LogHelper.Debug("Attached progress UI to " + url);
                fileQueueModel.ProgressUi = progressUI;
                // Any item past index 0 is only waiting, so -1 is reported to the newly attached
                // UI; the head gets no report here.
                if (DownloadQueue.IndexOf(fileQueueModel) > 0)
                {
                    fileQueueModel.ProgressUi.Report(-1);
                }
            }
        }

        public void DetachProgressIfDownloading(string url)
        {
            if (string.IsNullOrEmpty(url)) return;
            var urlEncoded = new Uri(url).AbsoluteUri;
            var fileQueueModel = DownloadQueue.FirstOrDefault(f =>
                f.File?.Uri?.AbsoluteUri == urlEncoded || f.File?.Uri?.OriginalString == urlEncoded);
            if (fileQueueModel != null)
            {
                LogHelper.Debug("Detached progress UI to " + url);
                fileQueueModel.ProgressUi = null;
            }
        }

        public List<ClassModel> GetDownalodedClasses(FilterModel filter)
        {
            // The Where filters build up lazily. A category filters only when it has options;
            // inside a category a class needs to match one option, and each category present must
            // match.
            IEnumerable<ClassDbModel> downloadedClasses = _downloadRepository.GetDownloadedClasses();
            if (filter != null)
            {
                if (!filter.IncludeAudio) downloadedClasses = downloadedClasses.Where(i => i.MediaType != (int) MediaTypeEnum.Audio);
                if (!filter.IncludeVideo) downloadedClasses = downloadedClasses.Where(i => i.MediaType != (int) MediaTypeEnum.Video);
                if (!filter.IncludeAudioWithSlides) downloadedClasses = downloadedClasses.Where(i => i.MediaType != (int) MediaTypeEnum.AudioWithSlides);
                var intensities = filter.FilterCategories
                    ?.FirstOrDefault(c => c.Type == FilterType.Intensity)?.FilterOptions.Select(o => o.Title).ToList();
                if (intensities?.Count > 0) downloadedClasses = downloadedClasses.Where(i => intensities.Contains(i.Intensity));
                var teachers = filter.FilterCategories
                    ?.FirstOrDefault(c => c.Type == FilterType.Teacher)?.FilterOptions.Select(o => o.Title).ToList();
                if (teachers?.Count > 0) downloadedClasses = downloadedClasses.Where(i => teachers.Contains(i.Authour));
                var levels = filter.FilterCategories?.FirstOrDefault(c => c.Type == FilterType.Level)
                    ?.FilterOptions.Select(o => o.Title).ToList();
                if (levels?.Count > 0) downloadedClasses = downloadedClasses.Where(i => levels.Contains(i.Level));
            }

            List<ClassModel> result = new List<ClassModel>();
            // Styles and focuses are checked after mapping because they read ClassCatetories and
            // MainCategory from the mapped model.
            var styles = filter?.FilterCategories?.FirstOrDefault(c => c.Type == FilterType.Style)
                ?.FilterOptions.Select(o => o.Title).ToList();
            var focuses = filter?.FilterFocuseGroups?.SelectMany(g => g.FilterOptions.Select(o => o.Title)).ToList();
            foreach (var downloadedClass in downloadedClasses)
            {
                var classModel = Mapper.ClassDbModelToClassModel(downloadedClass);
                if (filter != null)
                {
                    // -1 means that bound is not set. Example: MinLength 10 and MaxLength -1 skip
                    // an 8-minute class and keep a 25-minute one.
                    if (filter.MinLength > -1 && filter.MaxLength > -1)
                    {
                        if (classModel.Duration.TotalMinutes < filter.MinLength) continue;
                        if (classModel.Duration.TotalMinutes > filter.MaxLength) continue;
                    }
                    else if (filter.MinLength == -1 && filter.MaxLength > -1)
                    {
                        if (classModel.Duration.TotalMinutes > filter.MaxLength) continue;
                    }
                    else if (filter.MinLength > -1 && filter.MaxLength == -1)
                    {
                        if (classModel.Duration.TotalMinutes < filter.MinLength) continue;
                    }

                    if (styles?.Count > 0)
                    {
                        if (classModel.ClassCatetories.All(c => !styles.Contains(c.Name))) continue;
                    }

                    if (focuses?.Count > 0)
                    {
                        // A focus matches either any category name or the main category.
                        if (classModel.ClassCatetories.All(c => !focuses.Contains(c.Name))
                            && !focuses.Contains(classModel.MainCategory))
                            continue;
                    }
                }

                // A size of 0 for a Downloaded row means the file is gone, so the row is deleted
                // and the class is left out. Classes in other states are kept whatever their size.
                var size = new FileModel { Uri = new Uri(classModel.DownloadUrl) }.FileSize();
                classModel.Size = size.ToMemoryString();
                if (classModel.DownloadState == DownloadStateEnum.Downloaded && size == 0)
                {
                    LogHelper.Warn($"Downaloded class with id {classModel.Id} not found");
                    _downloadRepository.RemoveClassModel(classModel.Id);
                }
                else
                {
                    result.Add(classModel);
                }
            }
            LogHelper.Debug($"Downloded classes: {result?.Count}");
            return result;
        }

        public ClassModel GetDownloadedClass(int id)
        {
            var dbModel = _downloadRepository.GetClassModel(id);
            if (dbModel == null) return null;
            return Mapper.ClassDbModelToClassModel(dbModel);
        }

        public DownloadStateEnum GetDownloadClassState(ClassModel classModel, bool updateData)
        {
            if (updateData || _cachedDbClasses == null)
            {
                _cachedDbClasses = _downloadRepository.GetDownloadedClasses();
            }

            var dbModel = _cachedDbClasses.FirstOrDefault(c => c.Id == classModel?.Id);
            // Only Downloaded rows are checked against the disk; a missing file deletes the row
            // and makes the method report NotDownloaded.
            if (dbModel != null && dbModel.DownloadState == (int) DownloadStateEnum.Downloaded && classModel.DownloadUrl != null)
            {
                if (!new FileModel { Uri = new Uri(classModel.DownloadUrl) }.IsFileExist())
                {
                    LogHelper.Warn($"Downaloded class with id {classModel.Id} not found");
                    _downloadRepository.RemoveClassModel(classModel.Id);
                    return DownloadStateEnum.NotDownloaded;
                }
            }

            return dbModel == null ? DownloadStateEnum.NotDownloaded : (DownloadStateEnum) dbModel.DownloadState;
        }

        public long GetTotalSizeOfFiles()
        {
            var size = FileExtension.AllMediaFileSize(Settings.StoreDateOnCd);
            LogHelper.Debug($"Total size of files: {size}");
            return size;
        }

        public void DeleteAllFiles()
        {
            LogHelper.Debug();
            while (DownloadQueue.Any())
            {
                DownloadQueue.RemoveAt(0);
            }

            _downloadRepository.RemoveAll();
            FileExtension.RemoveAllMediaFiles();
        }

        public async void StartDownloadingAfterLaunch()
        {
            // First call: wait 3000 ms and reload the queue from the database (!_hasStarted is
            // true). Later calls: wait 1000 ms and keep the in-memory queue.
            await Task.Delay(_hasStarted ? 1000 : 3000);
            StartOrResumeDownloading(!_hasStarted);
            _hasStarted = true;
        }

        private async Task<bool> CheckConnectionType(bool askUser)
        {
            if (!_connectivityService.IsConnected)
            {
                return false;
            }

            // Blocked only when WiFi is absent and cellular downloads have not been allowed.
            if (!_connectivityService.ConnectionTypes.Contains(ConnectionType.WiFi) && !Settings.CanUseCellularForDownloading)
            {
                if (!askUser) return false;
                var choice = await UserDialogs.Instance.ConfirmAsync("WiFi is not available, use cellular connection?",
                    okText: "Yes", cancelText: "No");
                // The answer is saved, so later checks made without asking pass when the user said
                // yes.
                Settings.CanUseCellularForDownloading = choice;
                LogHelper.Debug($"CanUseCellularForDownloading = {choice}");
                if (!choice)
                {
                    return false;
                }

                // Starts the queue after consent. That call runs this check again with askUser
                // false, and it passes now that the setting is true.
                StartOrResumeDownloading();
            }

            return true;
        }

        private void UpdateQueueListFromDb()
        {
            var files = _downloadRepository.GetFiles();
            var queueList = new List<FileQueueModel>();
            LogHelper.Debug($"Found {files.Count} not downloaded files in DB");
            foreach (var file in files)
            {
                var queueModel = new FileQueueModel
                {
                    File = Mapper.FileDbModelToFileModel(file),
                    CancelationSource = new CancellationTokenSource(),
                    Progress = new System.Progress<(FileModel file, System.IProgress<double> progress)>()
                };
                // Subscribed by hand because a whole new collection raises no Add events, so the
                // handler that usually does this never runs for these items.
                queueModel.Progress.ProgressChanged += FileProgressUpdate;
                queueList.Add(queueModel);
            }

            DownloadQueue.CollectionChanged -= DownloadQueueCollectionChanged;
            // Building a new collection raises no Add events, so the rows are not saved again and
            // the handler starts no download; StartOrResumeDownloading starts the head itself.
            DownloadQueue = new ObservableCollection<FileQueueModel>(queueList);
            DownloadQueue.CollectionChanged += DownloadQueueCollectionChanged;
        }

        private void ConnectivityTypeChanged(object sender, ConnectivityTypeChangedEventArgs e)
        {
            LogHelper.Debug(
                $"Conneced: {e.IsConnected}, Types: {e.ConnectionTypes.FirstOrDefault()}");
            // While downloading, stop when the connection drops or only cellular is left without
            // permission; while idle, resume as soon as downloading is allowed.
            if (_isDownloading)
            {
                if (!e.IsConnected || (!Settings.CanUseCellularForDownloading &&
                    !e.ConnectionTypes.Contains(ConnectionType.WiFi)))
                {
                    StopDownloading();
                }
            }
            else
            {
                if (e.IsConnected && (Settings.CanUseCellularForDownloading ||
                    e.ConnectionTypes.Contains(ConnectionType.WiFi)))
                {
                    StartOrResumeDownloading();
                }
            }
        }

        private async void DownloadQueueCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LogHelper.Debug(e.Action.ToString());
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                {
                    foreach (var item in e.NewItems)
                    {
                        var fileQueueModel = item as FileQueueModel;
                        if (fileQueueModel != null)
                        {
                            _downloadRepository.AddOrUpdateFile(Mapper.FileModelToFileDbModel(fileQueueModel.File));
                        }

                        if (fileQueueModel.Progress != null)
                        {
                            fileQueueModel.Progress.ProgressChanged += FileProgressUpdate;
                        }
                    }

                    // NewStartingIndex 0 means the queue was empty before this Add, so this item
                    // starts now. Items added behind it wait for the head to be removed.
                    if (e.NewStartingIndex == 0 && e.NewItems.Count > 0)
                    {
                        if (e.NewItems[0] is FileQueueModel queueModel)
                        {
                            await StartDownloading(queueModel);
                        }
                    }

                    return;
                }
                case NotifyCollectionChangedAction.Remove:
                {
                    foreach (var item in e.OldItems)
                    {
                        var fileQueueModel = item as FileQueueModel;
                        if (fileQueueModel != null)
                        {
                            _downloadRepository.RemoveFile(Mapper.FileModelToFileDbModel(fileQueueModel.File));
                        }

                        if (fileQueueModel.Progress != null)
                        {
                            fileQueueModel.Progress.ProgressChanged -= FileProgressUpdate;
                        }
                    }

                    // Only the first removed item is checked for a token to cancel.
                    if (e.OldItems.Count > 0)
                    {
                        if (e.OldItems[0] is FileQueueModel fileQueueModel && fileQueueModel.CancelationSource != null &&
                            !fileQueueModel.CancelationSource.IsCancellationRequested)
                        {
                            fileQueueModel.CancelationSource.Cancel();
                        }
                    }

                    // Resetting the throttle lets the first report from the next file through.
                    _lastProgressUiReported = null;
                    _lastReadBytesReported = 0;
                    if (DownloadQueue.Count > 0)
                    {
                        // After a cancel the download may still be unwinding, so the handler waits
                        // 500 ms for _isDownloading to clear; if it is still set, no new download
                        // starts here.
                        if (_isDownloading)
                        {
                            await Task.Delay(500);
                        }

                        if (!_isDownloading && DownloadQueue.Count > 0)
                        {
                            await StartDownloading(DownloadQueue[0]);
                        }
                    }

                    return;
                }
            }
        }

        private void FileProgressUpdate(object sender, (FileModel file, System.IProgress<double> progress) tuple)
        {
            // Reports once more than 500000 bytes have been read since the last report, or when a
            // UI progress differs from the last one reported. Example: last report at 1,000,000
            // bytes skips 1,400,000 and reports 1,600,000.
            if (_lastReadBytesReported + 500000 < tuple.file.ReadDataLength ||
                (tuple.progress != null && (_lastProgressUiReported == null || _lastProgressUiReported != tuple.progress)))
            {
                // The 1.00 factors make this a double division, giving a fraction from 0 to 1.
                tuple.progress?.Report((tuple.file.ReadDataLength * 1.00) / (tuple.file.TotalDataLength * 1.00));
                // The file row is saved at the same throttled rate as the UI report.
                _downloadRepository.AddOrUpdateFile(Mapper.FileModelToFileDbModel(tuple.file));
                _lastReadBytesReported = tuple.file.ReadDataLength;
                _lastProgressUiReported = tuple.progress;
                LogHelper.Debug(
                    $"downloading {tuple.file.Name} {tuple.file.ReadDataLength}/{tuple.file.TotalDataLength} is attached: {tuple.progress != null}");
            }
        }

        private async Task StartDownloading(FileQueueModel fileQueueModel)
        {
            LogHelper.Debug("Started");
            if (_isDownloading)
            {
                LogHelper.Warn();
                return;
            }

            // Each attempt gets a fresh token, because the earlier one may already have been
            // cancelled.
            fileQueueModel.CancelationSource = new CancellationTokenSource();
            _isDownloading = true;
            _downloadRepository.UpdateDownloadState(fileQueueModel.File.Uri.AbsoluteUri,
                DownloadStateEnum.Downloading);
            var file = await _downloadFileService.DownloadFileAsync(fileQueueModel);
            // Cleared before the queue is changed, so the Remove handler below can start the next
            // file straight away.
            _isDownloading = false;
            // A download that was cancelled or failed leaves the item at the head in its
            // Downloading state, for a later StartOrResumeDownloading to retry.
            if (file.Downloded)
            {
                fileQueueModel.ProgressUi?.Report(1);
                // This removal raises the handler, which starts the next download before the state
                // below is written as Downloaded.
                DownloadQueue.Remove(fileQueueModel);
                _downloadRepository.UpdateDownloadState(fileQueueModel.File.Uri.AbsoluteUri,
                    DownloadStateEnum.Downloaded);
                _lastReadBytesReported = 0;
            }

            LogHelper.Debug("Finished");
        }

        public void SaveFilterState(FilterModel filter)
        {
            _downloadsFilterRepository.SaveFilterState(filter);
        }

        public FilterModel GetFilters(bool selectedOnly)
        {
            var filterModel = new FilterModel();
            // Both mappers fill the same model in turn: first the stored parameters, then the
            // options (all of them, or only selected ones when selectedOnly is set).
            filterModel = FilterMapper.DownloadsFilterParametersDbModelToFilterModel(
                _downloadsFilterRepository.GetFilterParameters(), filterModel);
            filterModel = FilterMapper.DownloadsFilterOptionsItemDbModelToFilterModel(
                _downloadsFilterRepository.GetFilterOptions(selectedOnly), filterModel);
            return filterModel;
        }
    }
}
