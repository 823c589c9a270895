/*
 * Returns external directory paths and available space, measured on internal storage unless told
 * otherwise.
 */
namespace CyleRia.Core.Contracts.Services
{
    public interface IStorageService
    {
        string GetExternalDirectory();

        string GetExternalDirectoryOld();

        long GetAvailableSpace(bool internalStorage = true);
    }
}
