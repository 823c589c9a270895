/*
 * Declares download handling for classes: starting a download with UI progress, start/resume and
 * stop control, per-URL progress attachment, file deletion, and queries for downloaded classes,
 * their state, total size and a stored downloads filter.
 */
using System;
using System.Collections.Generic;
using CyleRia.Core.Models.Enums;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Contracts.Managers
{
    public interface IDownloadManager
    {
        void Download(ClassModel classModel, IProgress<double> progressUi);

        void StartOrResumeDownloading(bool updateFromDb = false);

        void StopDownloading();

        void DeleteFile(ClassModel classModel);

        /// <summary>
        /// Progress listeners are identified by url, so detaching needs the same url used when
        /// attaching.
        /// </summary>
        void AttachProgressIfDownloading(string url, IProgress<double> progressUI);

        void DetachProgressIfDownloading(string url);

        List<ClassModel> GetDownalodedClasses(FilterModel filter);

        ClassModel GetDownloadedClass(int id);

        DownloadStateEnum GetDownloadClassState(ClassModel classModel, bool updateData);

        long GetTotalSizeOfFiles();

        void DeleteAllFiles();

        void StartDownloadingAfterLaunch();

        void SaveFilterState(FilterModel filter);

        FilterModel GetFilters(bool selectedOnly);
    }
}
