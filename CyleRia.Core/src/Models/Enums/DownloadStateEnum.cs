/*
 * Download stages, from not downloaded through queued and downloading to downloaded.
 */
namespace CyleRia.Core.Models.Enums
{
    public enum DownloadStateEnum
    {
        NotDownloaded,
        Queued,
        Downloading,
        Downloaded
    }
}
