/*
 * Persistence contract for downloaded files, looked up by URL, and for stored class records,
 * looked up by integer id. It also covers download-state updates by URL and a bulk RemoveAll.
 */
using System.Collections.Generic;
using CyleRia.Core.Models.Database;
using CyleRia.Core.Models.Enums;

namespace CyleRia.Core.Contracts.Repositories
{
    public interface IDownloadRepository
    {
        void AddOrUpdateFile(FileDbModel file);

        void RemoveFile(FileDbModel file);

        List<FileDbModel> GetFiles();

        FileDbModel GetFile(string url);

        void SaveClassModel(ClassDbModel classModel);

        void UpdateDownloadState(string url, DownloadStateEnum state);

        void RemoveClassModel(int id);

        ClassDbModel GetClassModel(int id);

        List<ClassDbModel> GetDownloadedClasses();

        void RemoveAll();
    }
}
