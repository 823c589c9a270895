/*
 * Downloads the file described by a queue entry. It resumes from the byte offset saved in the file
 * model, using an HTTP Range request, and writes into the existing local file at that offset. The
 * loop reports progress, stops at end of stream or on cancellation, and advances ReadDataLength as
 * bytes are written, so a later call can continue where this one stopped. Errors, including
 * cancellation during a read, are logged, and the same file model is returned.
 */
using System;
using System.IO;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Net.Http;
using CyleRia.Core.Contracts.Services;
using CyleRia.Core.Extensions;
using CyleRia.Core.Models.Views;
using CyleRia.Core.Helpers;

namespace CyleRia.Core.Services
{
    public class DownloadFileService : IDownloadFileService
    {
        private readonly IConnectivityService _connectivityService;
        private readonly HttpClient _client;
        /// <summary>
        /// Serves as the read buffer size, the file stream buffer size and the tolerance for
        /// treating a finished stream as complete.
        /// </summary>
        private readonly int _bufferSize = 4095;

        public DownloadFileService(IConnectivityService connectivityService)
        {
            _connectivityService = connectivityService;
            _client = new HttpClient();
        }

        public async Task<FileModel> DownloadFileAsync(FileQueueModel fileQueue)
        {
            var file = fileQueue.File;
            var pauseToken = fileQueue.CancelationSource.Token;
            var progress = fileQueue.Progress;

            if (file.Downloded)
            {
                return file;
            }

            // This sits outside the try, so a cancellation made before the request reaches the
            // caller instead of being logged.
            pauseToken.ThrowIfCancellationRequested();

            try
            {
                HttpResponseMessage response;

                if (file.ReadDataLength == 0)
                {
                    response = await _client.GetAsync(file.Uri, HttpCompletionOption.ResponseHeadersRead, pauseToken);
                }
                else
                {
                    var message = new HttpRequestMessage { RequestUri = file.Uri };
                    // Requests only the bytes from the saved offset onward; for example,
                    // ReadDataLength 10000 gives bytes=10000-2147483647.
                    message.Headers.Range = new RangeHeaderValue(file.ReadDataLength, int.MaxValue);
                    response = await _client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, pauseToken);
                }

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception($"The request returned with HTTP status code {response.StatusCode}");
                }

                var canSendProgress = progress != null;

                // Zero means the length is unknown. It is taken from Content-Length, or set to -1
                // when that header is absent, which turns progress reporting off.
                if (file.TotalDataLength == 0)
                {
                    file.TotalDataLength = response.Content.Headers.ContentLength ?? -1;
                    canSendProgress = file.TotalDataLength != -1 && progress != null;
                }

                // sth was downloaded
                if (file.IsFileExist() && file.TotalDataLength == file.FileSize())
                {
                    // Marks the file as done and leaves through the catch below, which logs the
                    // message.
                    file.Downloded = true;
                    throw new Exception("File " + file.Name + " is aready downloaded");
                }

                using (var fileStream = OpenStream(FileExtension.FullPathForFile(file)))
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    var buffer = new byte[_bufferSize];
                    // OpenOrCreate keeps the existing bytes, and writing starts at the saved
                    // offset.
                    fileStream.Position = file.ReadDataLength;
                    var quit = false;

                    do
                    {
                        var bytesRead = await stream.ReadAsync(buffer, 0, buffer.Length, pauseToken);

                        if (bytesRead == 0)
                        {
                            // End of stream counts as complete only while connected and when less
                            // than two buffers remain; for example, a total of 1,000,000 with
                            // 995,000 on disk leaves 5,000, which is below 8,190.
                            if (_connectivityService.IsConnected && file.TotalDataLength - file.FileSize() < _bufferSize * 2)
                            {
                                file.Downloded = true;
                            }

                            quit = true;
                        }
                        else
                        {
                            await fileStream.WriteAsync(buffer, 0, bytesRead);
                            file.ReadDataLength += bytesRead;
                        }

                        // Reported after every read, including the final empty one.
                        if (canSendProgress)
                        {
                            ((IProgress<(FileModel, IProgress<double>)>)progress).Report((file, fileQueue.ProgressUi));
                        }
                    }
                    while (!(quit || pauseToken.IsCancellationRequested));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Debug($"Suspended downloading {file.Name}, {file.Downloded}/{file.TotalDataLength}");
                LogHelper.Error(ex);
            }

            return file;
        }

        private Stream OpenStream(string path)
        {
            return new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None, _bufferSize);
        }
    }
}
