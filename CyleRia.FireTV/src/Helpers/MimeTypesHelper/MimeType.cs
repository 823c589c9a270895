/*
 * Map from file extension (with its dot, lower case) to MIME type, for the media and image files
 * the app plays or shows.
 */
namespace CyleRia.FireTV.Helpers.MimeTypesHelper
{
    using System;
    using System.Collections.Generic;

    public static class MimeType
    {
        public static IDictionary<string, string> Associations { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".m3u8", "application/x-mpegURL" },
            { ".mp4", "video/mp4" },
            { ".m4v", "video/x-m4v" },
            { ".webm", "video/webm" },
            { ".ts", "video/mp2t" },
            { ".mp3", "audio/mpeg" },
            { ".m4a", "audio/mp4" },
            { ".aac", "audio/aac" },
            { ".jpg", "image/jpeg" },
            { ".png", "image/png" },
        };
    }
}
