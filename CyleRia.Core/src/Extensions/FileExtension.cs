/*
 * Locates, sizes, deletes, downloads and relocates media files kept in a YogaMedia folder. That
 * folder lives either in local app data or on external storage, chosen by Settings.StoreDateOnCd.
 * Nearly every path starts at GetFolderPath, which may switch that setting off and alert the user
 * when external storage is missing, so any call here can change where later calls look.
 * FullPathForFile turns a file's URI into a local name and underlies the existence, size, delete,
 * download and playback helpers. CheckAndMoveFilesFromOldExtStoragePathToNew and TransferData move
 * whole folders after checking permission and free space.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Polly;
using Unity;
using Xamarin.Essentials;
using CyleRia.Core.BusinessLogic.Services;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Helpers;
using CyleRia.Core.Models.Views;

namespace CyleRia.Core.Extensions
{
    public static class FileExtension
    {
        /// <summary>
        /// Subfolder name used under the internal root, the external root and the older external
        /// directory searched during migration.
        /// </summary>
        private static string MediaFolder = "YogaMedia";


        public static bool IsFileExist(this FileModel file)
        {
            var fullPath = FullPathForFile(file);

            return File.Exists(fullPath);
        }

        public static long FileSize (this FileModel file)
        {
            if( File.Exists(FullPathForFile(file)) )
            {
                return new FileInfo(FullPathForFile(file)).Length;
            }
            return 0;
        }

        public static void DeleteFile(this FileModel file)
        {
            // Missing files are skipped, so deleting twice has no further effect.
            if( file.IsFileExist())
            {
                File.Delete(FullPathForFile(file));
            }
        }



        /// <summary>
        /// Sums the byte lengths of files directly inside the folder for the chosen location;
        /// subfolders are not walked and a missing folder gives 0. Passing true goes through
        /// GetFolderPath and can therefore switch the setting off.
        /// </summary>
        public static long AllMediaFileSize (bool fromSD)
        {
            long size = 0;
            string folderPath = GetFolderPath(fromSD);
            if (Directory.Exists(folderPath))
            {
                var directoryInfo = new DirectoryInfo(folderPath);
                foreach (var file in directoryInfo.GetFiles())
                {
                    size = size + file.Length;
                }
            }
            return size;
        }

        /// <summary>
        /// Only clears the folder of the currently selected location; files in the other location
        /// are left alone.
        /// </summary>
        public static void RemoveAllMediaFiles()
        {
            string folderPath = GetFolderPath(Settings.StoreDateOnCd);
            if (Directory.Exists(folderPath))
            {
                var directoryInfo = new DirectoryInfo(folderPath);
                foreach (var file in directoryInfo.GetFiles())
                {
                    file.Delete();
                }
            }
        }

        /// <summary>
        /// Runs only when external storage is selected, moving every file from the older external
        /// YogaMedia folder into the current external media folder. Returns false when external
        /// storage, write permission or the space check fails, or when any step throws. Returns
        /// true when nothing needed moving or no IStorageService resolves.
        /// </summary>
        public static async Task<bool> CheckAndMoveFilesFromOldExtStoragePathToNew()
        {
            try
            {
                LogHelper.Debug("Start CheckAndMoveFilesFromOldExtStoragePathToNew");
                if (Settings.StoreDateOnCd)
                {
                    if (IOContainer.Container.Resolve(typeof(IStorageService)) is IStorageService externalStorageService)
                    {
                        if (Settings.StoreDateOnCd && externalStorageService.GetExternalDirectory() == null)
                        {
                            LogHelper.Error(new Exception("External storage is not available"));
                            return false;
                        }

                        //Check if has permission
                        bool hasStoragePermission = true;
                        // Permission is checked first and requested at most once; a denial ends
                        // the migration with an alert.
                        if (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
                        {
                            if (await Permissions.RequestAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
                            {
                                hasStoragePermission = false;
                            }
                        }

                        if (!hasStoragePermission)
                        {
                            UserDialogs.Instance.Alert("Cannot access external storage");
                            return false;
                        }

                        // The free space is taken on the external storage the files go to and the
                        // media size from the old external folder they come from; the migration
                        // stops when the space figure is the smaller.
                        long availableSpace = externalStorageService.GetAvailableSpace(Settings.StoreDateOnCd == false);
                        string oldDirectory = externalStorageService.GetExternalDirectoryOld();
                        string oldMediaFolder = oldDirectory == null ? null : Path.Combine(oldDirectory, MediaFolder);
                        long neededSpace = Directory.Exists(oldMediaFolder) ? new DirectoryInfo(oldMediaFolder).GetFiles().Sum(f => f.Length) : 0;
                        if (availableSpace < neededSpace)
                        {
                            LogHelper.Error(new Exception("Not enough storage: available " + availableSpace.ToMemoryString() + ", needed: " +
                                                          neededSpace.ToMemoryString()));
                            return false;
                        }

                        string searchDirectory = externalStorageService.GetExternalDirectoryOld();
                        if (searchDirectory != null)
                        {
                            searchDirectory = Path.Combine(searchDirectory, MediaFolder);
                        }

                        // When the old directory is null it stays null, and Directory.Exists(null)
                        // is false, so the list is empty and nothing is moved.
                        string[] files = Directory.Exists(searchDirectory) ? Directory.GetFiles(searchDirectory) : new string[0];
                        if (files.Length > 0)
                        {
                            var dirName = FileExtension.GetFolderPath(Settings.StoreDateOnCd);
                            Directory.CreateDirectory(dirName);
                            foreach (var s in files)
                            {
                                FileInfo fi = new FileInfo(s);
                                string destFile = Path.Combine(dirName, fi.Name);
                                // File.Move throws if the destination name already exists; the
                                // catch then reports failure, and files moved before that point
                                // stay in the new folder.
                                System.IO.File.Move(s, destFile);
                            }
                        
                            // Shown only when at least one file was moved.
                            UserDialogs.Instance.Alert("Your video files needed to be moved to external storage based on your downloads setting. This was a fix and will not need to process again.");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                UserDialogs.Instance.Alert(e.Message);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Moves every file from the location not currently selected into the selected one, so
        /// Settings.StoreDateOnCd must already hold the new choice when this runs. The storage,
        /// permission and space checks run only when an IStorageService resolves; otherwise the
        /// move goes ahead directly.
        /// </summary>
        public static async Task<bool> TransferData()
        {
            try
            {
                LogHelper.Debug();
                if (IOContainer.Container.Resolve(typeof(IStorageService)) is IStorageService externalStorageService)
                {
                    if (Settings.StoreDateOnCd && externalStorageService.GetExternalDirectory() == null)
                    {
                        UserDialogs.Instance.Alert("External storage is not availble");
                        return false;
                    }

                    //Check if has permission

                    bool hasStoragePermission = true;
                    if (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
                    {
                        if (await Permissions.RequestAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
                        {
                            hasStoragePermission = false;
                        }
                    }

                    if (!hasStoragePermission)
                    {
                        UserDialogs.Instance.Alert("Cannot access external storage");
                        return false;
                    }

                    long availableSpace = externalStorageService.GetAvailableSpace(Settings.StoreDateOnCd == false);
                    long neededSpace = FileExtension.AllMediaFileSize(Settings.StoreDateOnCd == false);
                    if (availableSpace < neededSpace)
                    {
                        string message = "Not enough storage: available " + availableSpace.ToMemoryString() + ", needed: " +
                                         neededSpace.ToMemoryString();
                        UserDialogs.Instance.Alert(message);
                        LogHelper.Debug(message);
                        return false;
                    }
                }

                // Both folders are created first so GetFiles cannot fail on a missing source; an
                // empty source simply moves nothing.
                string directorySource = FileExtension.GetFolderPath(Settings.StoreDateOnCd == false);
                string dirDestination = FileExtension.GetFolderPath(Settings.StoreDateOnCd);
                Directory.CreateDirectory(directorySource);
                Directory.CreateDirectory(dirDestination);
                var files = Directory.GetFiles(directorySource);
                foreach (var s in files)
                {
                    FileInfo fi = new FileInfo(s);
                    string destFile = Path.Combine(dirDestination, fi.Name);
                    // Copy with overwrite, then delete, so a file of the same name already in the
                    // destination is replaced; if copying throws, the source file stays where it
                    // was.
                    System.IO.File.Copy(s, destFile, true);
                    fi.Delete();
                }
            }
            catch (Exception e)
            {
                LogHelper.Error(e);
                UserDialogs.Instance.Alert(e.Message);
                return false;
            }
            return true;
        }



        /// <summary>
        /// Returns the media folder for the requested location, falling back to local app data.
        /// Example: with storeDataOnCD true and no external directory, the user is alerted,
        /// StoreDateOnCd becomes false for all later calls, and the internal path is returned.
        /// </summary>
        public static string GetFolderPath (bool storeDataOnCD)
        {
            string folder = null;

            //external storage
            if (storeDataOnCD)
            {
                var externalStorageService = IOContainer.Container.Resolve(typeof(IStorageService)) as IStorageService;
                if (externalStorageService != null)
                {
                    string externalDir = externalStorageService.GetExternalDirectory();
                    if (externalDir != null)
                    {
                        folder = Path.Combine(externalDir, MediaFolder);
                    }
                }

                if (folder == null)
                {
                    UserDialogs.Instance.Alert("External stoarge is not available, data will be saved in the internal storage.");
                    Settings.StoreDateOnCd = false;
                    //external storage is not available. Or not accessible without request for permission.
                }
            }


            if (folder == null)
            {
                //internal storage
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), MediaFolder);
            }

            return folder;
        }

        public static string FullPathForFile(this FileModel file)
        {
            string folderPath = GetFolderPath(Settings.StoreDateOnCd);

            Directory.CreateDirectory(folderPath);
            if (!string.IsNullOrEmpty(file.Uri.AbsoluteUri))
            {
                int separator = file.Uri.AbsoluteUri.LastIndexOf('/');
                int extensionSeparator = file.Uri.AbsoluteUri.LastIndexOf('.');
                if (separator != -1 && extensionSeparator > separator)
                {
                    // The length is the gap between the last slash and the last dot minus one,
                    // which leaves out both separators.
                    string fileName = file.Uri.AbsoluteUri.Substring(file.Uri.AbsoluteUri.LastIndexOf('/') + 1, (extensionSeparator - separator) - 1);
                    string fileExtension = file.Uri.AbsoluteUri.Substring(extensionSeparator + 1);

                    file.Name = string.Format("{0}_{1}.{2}", fileName, file.Uri.AbsoluteUri.GetHashCode(), fileExtension);
                }
            }
            return Path.Combine(folderPath, file.Name);
        }

        /// <summary>
        /// Streams the URI's content into the path from FullPathForFile. Errors inside the try are
        /// logged and not rethrown, and a partly written file is deleted, so callers check
        /// IsFileExist to learn whether the file was saved.
        /// </summary>
        public static async Task DownloadAndSaveFile(this FileModel file)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    using (var downloadStream = await httpClient.GetStreamAsync(file.Uri))
                    {
                        if (downloadStream != null)
                        {
                            // Streams that cannot seek are copied from their current position.
                            if (downloadStream.CanSeek)
                                downloadStream.Position = 0;

                            using (FileStream fileStream = System.IO.File.OpenWrite(file.FullPathForFile()))
                            {

                                await downloadStream.CopyToAsync(fileStream);
                            }
                        }
                    }
                }
                LogHelper.Debug($"Downloaded and saved {file.Uri}");
            }
            catch (Exception e)
            {
                LogHelper.Error(e, $"uri: {file.Uri}, name: {file.Name}", "DownloadAndSaveFile");
                file.DeleteFile();
            }

        }

        /// <summary>
        /// Sizes above 100 MB (104,857,600 bytes) are shown in GB with two decimals, all others in
        /// whole MB. Example: 157,286,400 bytes is 0.146 GB, printed as 0.15 GB; 52,428,800 bytes
        /// prints 50 MB, and exactly 100 MB prints 100 MB.
        /// </summary>
        public static string ToMemoryString(this long size)
        {
            if( size > 100 * 1024 * 1024) //100MB
            {
                return (size / (1024 * 1024 * 1024.0)).ToString("0.00") + " GB";
            }
            else 
            {
                return (size / (1024 * 1024.0)).ToString("0") + " MB";
            }
        }




        public static string GetPathToLocalFileForPlaying(this string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            var file = new FileModel { Uri = new Uri(url) };
            string path = file.FullPathForFile();

            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                path = "file://" + path;
            }

            return path;
        }
    }
}
