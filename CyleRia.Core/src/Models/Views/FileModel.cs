/*
 * Tracks one downloadable file: its name, source Uri, bytes read against the total, and a
 * completion flag.
 */
using System;

namespace CyleRia.Core.Models.Views
{
    public class FileModel
    {
        public string Name { get; set; }
        public Uri Uri { get; set; }
        public long TotalDataLength { get; set; }
        public long ReadDataLength { get; set; }
        public bool Downloded { get; set; }
    }
}
