/*
 * Turns a queued file entry into a downloaded file model asynchronously.
 */
using System.Threading.Tasks;
using CyleRia.Core.Models.Api;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Contracts.Services
{
    public interface IDownloadFileService
    {
        Task<FileModel> DownloadFileAsync(FileQueueModel fileQueue);
    }
}
